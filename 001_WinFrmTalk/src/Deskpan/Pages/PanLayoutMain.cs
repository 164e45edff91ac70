/*
 * A WinForms control that browses one cloud-disk folder at a time and shows its entries as tiles,
 * with a breadcrumb strip of the folders opened above them. Navigation goes through
 * HttpLoadData(PanDataInfo): it cancels multi-select, appends a breadcrumb and requests the
 * folder's children, and the response rebuilds the tiles in a flow panel. The tiles scroll by
 * moving that panel inside a fixed clipping panel. FloderId, PanType and AffiliateId are shared
 * state sent with every list, delete and rename request, so SetPanType has to run before the first
 * load. Tile clicks open folders, open or download files, or show a context menu whose actions
 * call back into this control; multi-select mode turns clicks into checks for batch deletion.
 * Search results use the same tile layout under a breadcrumb that ignores clicks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using WinFrmTalk.Deskpan.Domain;
using WinFrmTalk.Deskpan.Items;
using WinFrmTalk.Properties;
using WinFrmTalk.Controls;
using WinFrmTalk.Help;
using WinFrmTalk.Model;

namespace WinFrmTalk.Deskpan.Pages
{
    public class PanLayoutMain : UserControl
    {
        private IContainer components = null;
        /// <summary>
        /// Custom scroll bar that reports and accepts a progress value from 0 to 100. It is shown
        /// only when the content is taller than limitPanel.
        /// </summary>
        private TestListView.XScrollBar vScrollBar;
        /// <summary>
        /// Fixed viewport that clips the tiles. flowLayoutPanel1 is sized to the full content
        /// height and scrolled by giving it a negative Y inside this panel.
        /// </summary>
        private Panel limitPanel;
        private FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Its AccessibleName holds "1" or "0" as the select-all state that Multi_Click reads back.
        /// </summary>
        private PictureBox btnSelected;
        private Label label1;
        /// <summary>
        /// Breadcrumb items. Each item's TabIndex equals its position, and its Tag holds the folder
        /// id: "" for the root, "search" for search results.
        /// </summary>
        private FlowLayoutPanel titleLayout;
        private Label tvSelected;
        private Label btnDeletion;
        /// <summary>
        /// Clips titleLayout. It is hidden during multi-select, which uncovers tvSelected and
        /// btnDeletion drawn in the same header area.
        /// </summary>
        private Panel limitTitle;

        /// <summary>
        /// 父文件夹Id
        /// </summary>
        public string FloderId { get; private set; }
        /// <summary>
        /// 集团Id
        /// </summary>
        public string AffiliateId { get; private set; }

        /// <summary>
        /// Sent to the server as isTeam and passed to the menu and permission checks. When it is 0,
        /// category-3 entries are treated as category-1 folders.
        /// </summary>
        public int PanType { get; private set; }

        public PanLayoutMain()
        {
            InitializeComponent();
            LoadLanguageText();
            // Wheel hooks are attached only when Program.IsRuning is true. Tiles added later hook
            // themselves in CreateItem.
            if (Program.IsRuning)
            {
                // At this point limitPanel holds only the empty flowLayoutPanel1, so only those
                // two controls get the wheel handler.
                this.AddCrlMouseWheel(limitPanel);
            }
        }
        private void LoadLanguageText()
        {
            // With multi-language off, the designer texts stay. Otherwise the current text is
            // passed as the fallback value.
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
                return;
            label1.Text = LanguageXmlUtils.GetValue("check_all", label1.Text, false);
            btnDeletion.Text = LanguageXmlUtils.GetValue("delete", btnDeletion.Text, false);
        }

        /// <summary>
        /// 绘制标题层级
        /// </summary>
        public void AppendTitle(PanDataInfo floder)
        {
            /// 返回到全部
            if (floder == null)
            {
                // A null folder means going back to the root. The strip is emptied and gets a
                // single root item whose Tag "" loads the top level.
                titleLayout.Controls.Clear();

                // Right after Clear the count is 0, so the root always gets index 0.
                int titleIndex = titleLayout.Controls.Count;
                TabFloderLevel titleItem = new TabFloderLevel();
                titleItem.SetTitleData(LanguageXmlUtils.GetValue("File", "文件", false));
                titleItem.MouseClick += Title_MouseClick;
                titleItem.TabIndex = titleIndex;
                titleItem.Tag = "";
                titleLayout.Controls.Add(titleItem);
                titleLayout.Controls.SetChildIndex(titleItem, titleIndex);
            }
            else
            {
                // Before the new crumb is appended, the crumb of the folder currently shown is
                // found by the control key FloderId and gets its separator arrow.
                if (!UIUtils.IsNull(FloderId))
                {
                    ((titleLayout.Controls[FloderId] as TabFloderLevel)).ShowNextIcon();
                }
                // TabIndex records the crumb's position, and Title_MouseClick uses it to know
                // which crumbs follow it.
                int titleIndex = titleLayout.Controls.Count;
                TabFloderLevel titleItem = new TabFloderLevel();
                titleItem.SetTitleData(floder);
                titleItem.MouseClick += Title_MouseClick;
                titleItem.TabIndex = titleIndex;
                titleItem.Tag = floder.id;
                titleLayout.Controls.Add(titleItem);
                titleLayout.Controls.SetChildIndex(titleItem, titleIndex);
            }
            // Adding a crumb changes the strip's width, so it is measured and placed again.
            RefreshTitleLayout();
        }
        internal void SetPanType(int type, string affiliateId)
        {
            PanType = type;
            AffiliateId = affiliateId;
        }

        /// <summary>
        /// Example: with crumbs root(0), A(1), B(2), clicking A removes index 2 and reloads A's id.
        /// The string overload is called directly, so no crumb is added and multi-select is not
        /// cancelled.
        /// </summary>
        private void Title_MouseClick(object sender, MouseEventArgs e)
        {
            TabFloderLevel titleItem = sender as TabFloderLevel;
            // The search crumb does nothing on click.
            if ("search".Equals(titleItem.Tag))
                return;
            Int32 titleIndex = titleItem.TabIndex;
            for (int index = titleLayout.Controls.Count - 1; index > titleIndex; index--)
            {
                titleLayout.Controls.RemoveAt(index);
            }
            RefreshTitleLayout();

            HttpLoadData(Convert.ToString(titleItem.Tag));
        }
        /// <summary>
        /// The strip width is set to the sum of its crumbs' widths. If that exceeds limitTitle, the
        /// strip is shifted left so the deepest crumb stays visible. Example: 700 pixels of crumbs
        /// in a 529-pixel title gives x = -171.
        /// </summary>
        private void RefreshTitleLayout()
        {
            int titleLayWidth = 0;
            foreach (Control item in titleLayout.Controls)
            {
                titleLayWidth += item.Width;
            }
            titleLayout.Width = titleLayWidth;
            if (titleLayout.Width > limitTitle.Width)
            {
                titleLayout.Location = new Point(limitTitle.Width - titleLayout.Width, 0);
            }
            else
            {
                titleLayout.Location = new Point(0, 0);
            }
        }

        /// <summary>
        /// 根据选择的文件夹来加载子数据
        /// </summary>
        /// <param name="floder"></param>
        public void HttpLoadData(PanDataInfo floder = null)
        {
            // Multi-select is reset before the new tiles arrive, and the breadcrumb is extended
            // before the request.
            CancelMutilCheck();
            AppendTitle(floder);
            // Null maps to the root id "". Otherwise the folder's own id is listed.
            if (floder == null)
            {
                HttpLoadData("");
            }
            else
            {
                HttpLoadData(floder.id);
            }
        }
        /// <summary>
        /// 刷新当前
        /// </summary>
        public void RefreshCurrentData()
        {
            // Reloads the folder already shown without adding a breadcrumb.
            CancelMutilCheck();
            HttpLoadData(this.FloderId);
        }
        /// <summary>
        /// 加载关联文件夹数据
        /// </summary>
        private void HttpLoadData(string floderId)
        {
            // FloderId is updated before the asynchronous request, so it names the requested
            // folder even before the response arrives. Only page 0 with up to 100 entries is
            // requested.
            this.FloderId = floderId;
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/myFile/list")
                .AddParams("isTeam", Convert.ToString(PanType))
                .AddParams("fileId", FloderId)
                .AddParams("page", "0")
                .AddParams("size", "100")
                .AddParams("pcCode", "1")
                .AddParams("affiliateId", AffiliateId)
                .Build()
                .ExecuteJson<List<PanDataInfo>>(new Action<bool, List<PanDataInfo>>((success, dataList) =>
                {
                    // Tiles are cleared on every response, failed ones included.
                    // UpdateFlowlayoutSize then shows the empty placeholder when nothing was
                    // added.
                    flowLayoutPanel1.Controls.Clear();
                    if (success && !UIUtils.IsNull(dataList))
                    {
                        // The loop replays the flow layout's wrapping to find the content height.
                        // Example with 100-pixel tiles and left margin 10 in a 607-pixel panel:
                        // five tiles reach 550, and the sixth gives 660 > 607, so it starts a new
                        // row with itemWidth 110 and itemTop moved down one row. The final height
                        // is itemTop plus one row.
                        int itemWidth = 0;
                        int itemTop = 0;
                        int itemHeigth = 0;
                        foreach (var item in dataList)
                        {
                            if (PanType == 0 && item.category == 3)
                            {
                                item.category = 1;
                            }
                            var control = CreateItem(item);
                            this.flowLayoutPanel1.Controls.Add(control);
                            itemHeigth = control.Height + control.Margin.Bottom;
                            itemWidth = itemWidth + control.Width + control.Margin.Left;
                            if (itemWidth > this.flowLayoutPanel1.Width)
                            {
                                itemWidth = control.Width + control.Margin.Left;
                                itemTop += itemHeigth;
                            }
                        }
                        this.flowLayoutPanel1.Height = itemTop + itemHeigth;
                        // The scroll bar appears only when the content is taller than the
                        // viewport.
                        vScrollBar.Visible = (this.flowLayoutPanel1.Height > this.limitPanel.Height);
                    }
                    UpdateFlowlayoutSize();
                }));
        }

        /// <summary>
        /// The margins set here (left 10, bottom 10) are the ones the height calculation adds. Name
        /// is the entry id, so later ContainsKey, indexer and RemoveByKey calls find the tile by
        /// id.
        /// </summary>
        private Control CreateItem(PanDataInfo data)
        {
            PanItemFile control = new PanItemFile();
            control.BindData(data);
            control.Margin = new System.Windows.Forms.Padding(10, 0, 0, 10);
            control.MouseClick += Item_MouseClick;
            this.AddCrlMouseWheel(control);
            control.Name = data.id;
            return control;
        }
        /// <summary>
        /// 多选时切换选中;否则左键加载选中的文件夹内部数据,或者打开文件;右键打开菜单栏
        /// </summary>
        private void Item_MouseClick(object sender, MouseEventArgs e)
        {
            PanItemFile item = sender as PanItemFile;
            PanDataInfo data = item.ItemData;
            // In multi-select a click toggles the check, and then every tile is recounted. The
            // select-all image turns on only when all tiles are checked.
            if (multi_check)
            {
                item.Checked = !item.Checked;
                int dataCout = 0;
                foreach (PanItemFile sibling in flowLayoutPanel1.Controls)
                {
                    if (sibling.Checked)
                    {
                        dataCout++;
                    }
                }
                tvSelected.Text = string.Format(LanguageXmlUtils.GetValue("selected_item", "已选 {0} 项", false), dataCout);
                btnSelected.Image = dataCout == flowLayoutPanel1.Controls.Count ? Resources.ic_RdCheck : Resources.ic_RdunCheck;
            }
            else
            {
                // A left click opens the entry. Any other button shows the context menu.
                if (e.Button == MouseButtons.Left)
                {
                    OpenFile2Floder(item, data);
                }
                else
                {
                    PanFIleMenu menu = new PanFIleMenu();
                    // The menu is shown and wired only when SetContentData returns a positive
                    // value. Its actions call back into the handlers below with the clicked entry.
                    if (menu.SetContentData(PanType, AffiliateId, data) > 0)
                    {
                        menu.Location = new Point(Cursor.Position.X, Cursor.Position.Y);
                        menu.Show();
                        menu.LimitAction = ItemLimitClick;
                        menu.DetailAction = ItemDetailClick;
                        menu.ForwardAction = ItemForwardClick;
                        menu.RenameAction = ItemRenameClick;
                        menu.DeleteAction = ItemDeleteClick;
                        menu.OpenAction = ItemOpenClick;
                        menu.FolderAction = ItemLocateClick;
                    }
                }
            }
        }
        /// <summary>
        /// 定位文件夹
        /// </summary>
        /// <param name="data"></param>
        private void ItemLocateClick(PanDataInfo data)
        {
            // The local copy is looked up under the same path scheme as OpenFile2Floder:
            // FileFolderPath plus the file name.
            string fullName = AppDirectory.FileFolderPath + FileUtils.GetFileName(data.name);
            if (!File.Exists(fullName))
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("file_does_not_exist", "文件不存在", false), false);
                return;
            }
            // Opens Explorer with the local copy highlighted. The copy is looked up by file name
            // alone inside FileFolderPath. Without Explorer (not Windows) the desktop's opener
            // opens the folder itself.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                System.Diagnostics.Process.Start("explorer.exe", "/select," + fullName);
            else
                ChatClick.OpenWithSystem(AppDirectory.FileFolderPath);
        }
        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="data"></param>
        private void ItemOpenClick(PanDataInfo data)
        {
            // Categories 1 and 3 are navigated into as folders.
            if (data.category == 1 || data.category == 3)
            {
                HttpLoadData(data);
            }
            else
            {
                // An existing local copy is opened directly. Otherwise the tile, if it is still
                // shown, goes through OpenFile2Floder to be downloaded; if it is gone, nothing
                // happens.
                string fullName = AppDirectory.FileFolderPath + FileUtils.GetFileName(data.name);
                if (File.Exists(fullName))
                {
                    ChatClick.OpenFile(fullName);
                }
                else if (flowLayoutPanel1.Controls.ContainsKey(data.id))
                {
                    PanItemFile item = flowLayoutPanel1.Controls[data.id] as PanItemFile;
                    this.OpenFile2Floder(item, data);
                }
            }
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="obj"></param>
        private void ItemDeleteClick(PanDataInfo obj)
        {
            // The user's role in the group AffiliateId and the entry's IsManager check decide
            // whether deletion is allowed. A refusal ends the method before the confirmation
            // dialog.
            int userRole = RoomMemberDao.Instance.GetMemberRole(AffiliateId, Applicate.MyAccount.userId);
            if (!obj.IsManager(PanType, userRole))
            {
                (FindForm() as FrmBase).ShowTip("无法删除其他同事上传的文件", true);
                return;
            }
            FrmConfirmPrompt confirm = new FrmConfirmPrompt
            {
                TitleText = LanguageXmlUtils.GetValue("delete", "删除", false),
                ContentText = "文件移入回收站，保留30天后将自动彻底删除，文件所有内容和操作记录都会被删除"
            };
            if (confirm.ShowDialog(this) != DialogResult.OK)
                return;
            // On success only this tile is removed, by its id key, without reloading.
            // UpdateFlowlayoutSize shows the placeholder if it was the last tile.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/file/delete")
                .AddParams("fileIds", obj.id)
                .AddParams("isTeam", Convert.ToString(PanType))
                .AddParams("affiliateId", AffiliateId)
                .Build().Execute(new Action<bool, Dictionary<string, object>>((success, dataList) =>
                {
                    if (success)
                    {
                        flowLayoutPanel1.Controls.RemoveByKey(obj.id);
                        UpdateFlowlayoutSize();
                    }
                }));
        }
        /// <summary>
        /// 重命名文件
        /// </summary>
        private void ItemRenameClick(PanDataInfo obj)
        {
            FrmRenamePrompt rename = new FrmRenamePrompt();
            rename.TitleText = LanguageXmlUtils.GetValue("rename", "重命名", false);
            // Folders are edited by their full name. Files with an extension are split so only the
            // base name is editable. Example: "report.pdf" gives ContentText "report" and Prefix
            // ".pdf".
            if (obj.category == 1 || obj.category == 3)
            {
                rename.ContentText = obj.name;
            }
            else
            {
                string prefix = Path.GetExtension(obj.name);
                if (UIUtils.IsNull(prefix))
                {
                    rename.ContentText = obj.name;
                }
                else
                {
                    rename.ContentText = obj.name.Substring(0, obj.name.Length - prefix.Length);
                    rename.Prefix = prefix;
                }
            }
            if (rename.ShowDialog(this) != DialogResult.OK)
                return;
            // The new name is read from the dialog after OK and sent to the server as fileName.
            string newName = rename.ContentText;
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/ren/update")
                .AddParams("fileId", obj.id)
                .AddParams("isTeam", Convert.ToString(PanType))
                .AddParams("fileName", newName)
                .AddParams("affiliateId", AffiliateId)
                .Build().Execute(new Action<bool, Dictionary<string, object>>((success, dataList) =>
                {
                    // The tile is renamed locally only on success and only if it is still shown.
                    if (success && flowLayoutPanel1.Controls.ContainsKey(obj.id))
                    {
                        (flowLayoutPanel1.Controls[obj.id] as PanItemFile).UpdateName(newName);
                    }
                }));
        }
        /// <summary>
        /// 转发文件
        /// </summary>
        private void ItemForwardClick(PanDataInfo obj)
        {
            // Builds a file message whose content is the entry's download URL, and hands it to
            // MsgUtils with PanType for forwarding.
            var msg = new MessageObject()
            {
                type = kWCMessageType.File,
                content = obj.fullUrl,
                fileName = obj.name,
                fileSize = obj.size,
            };
            MsgUtils.FowardMsgToFd(msg, PanType, true);
        }

        /// <summary>
        /// 文件属性
        /// </summary>
        public void ItemDetailClick(PanDataInfo data)
        {
            PanLayoutDetails details = new PanLayoutDetails();
            details.SetContentData(data, false);
            // Places the panel so its right edge lines up with the scroll bar's right edge.
            // Subtracting the scroll bar's own Y gives this control's top on screen, and the panel
            // starts 40 pixels above that. Its height of Height + 40 makes it end level with this
            // control's bottom.
            Point point = PointToScreen(vScrollBar.Location);
            point = new Point(point.X - details.Width + vScrollBar.Width, point.Y - vScrollBar.Location.Y - 40);
            details.Location = point;
            details.Height = Height + 40;
            details.Show();
        }
        public void ItemLimitClick(PanDataInfo data)
        {
            // Same placement as ItemDetailClick, but the panel is owned by the containing form and
            // brought to the front.
            PanLayoutLimit limit = new PanLayoutLimit();
            limit.SetContentData(PanType, AffiliateId, data);
            Point point = PointToScreen(vScrollBar.Location);
            point = new Point(point.X - limit.Width + vScrollBar.Width, point.Y - vScrollBar.Location.Y - 40);
            limit.Location = point;
            limit.Height = Height + 40;
            limit.Show(this.FindForm());
            limit.Activate();
        }

        private void OpenFile2Floder(PanItemFile item, PanDataInfo data)
        {
            // Folder categories navigate in, which adds a breadcrumb.
            if (data.category == 1 || data.category == 3)
            {
                this.HttpLoadData(data);
                return;
            }
            string fullName = AppDirectory.FileFolderPath + FileUtils.GetFileName(data.name);
            if (File.Exists(fullName))
            {
                ChatClick.OpenFile(fullName);
            }
            else if (data.size < 5242880L)
            {
                item.Download();
            }
            else
            {
                Messenger.Default.Send<PanDataInfo>(data, "pan_trans_down");
            }
        }

        /// <summary>
        /// Recurses through all descendants, so the wheel scrolls the tiles wherever the pointer
        /// rests over a hooked control.
        /// </summary>
        private void AddCrlMouseWheel(Control crl)
        {
            crl.MouseWheel += View_MouseWheel;
            AddCrlMouseWheelList(crl.Controls);
        }
        private void AddCrlMouseWheelList(Control.ControlCollection controls)
        {
            if (controls == null)
                return;
            foreach (Control item in controls)
            {
                AddCrlMouseWheel(item);
            }
        }
        /// <summary>
        /// Scrolling is skipped when the content fits in the viewport.
        /// </summary>
        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            if (limitPanel.Height > flowLayoutPanel1.Height)
                return;
            int max_height = flowLayoutPanel1.Height - limitPanel.Height;
            /// 每次滑动幅度为 40
            int mvery = e.Delta > 0 ? 40 : -40;
            // Each step is 40 pixels, clamped to the range from 0 to -max_height. Example with
            // max_height 300: at Y = -20, scrolling up would reach +20, so the step becomes 20 and
            // Y stops at 0. At Y = -280, scrolling down would reach -320, so the step becomes 280
            // - 300 = -20 and Y stops at -300.
            if (flowLayoutPanel1.Location.Y + mvery > 0)
            {
                mvery = -flowLayoutPanel1.Location.Y;
            }
            else if (flowLayoutPanel1.Location.Y + mvery < -max_height)
            {
                mvery = Math.Abs(flowLayoutPanel1.Location.Y) - max_height;
            }
            this.ModifyLocation(flowLayoutPanel1, mvery, false);
            // The scroll bar is synced as a percentage of the distance travelled. Example: Y =
            // -150 with max_height 300 gives 50.
            int progress = (Math.Abs(flowLayoutPanel1.Location.Y)) * 100 / max_height;
            vScrollBar.SetProgress(progress);
        }
        /// <summary>
        /// With abs true loc_y becomes the new Y; otherwise it is added to the current Y.
        /// </summary>
        private void ModifyLocation(Control control, int loc_y, bool abs = true)
        {
            var centerLoc = control.Location;
            if (abs)
            {
                centerLoc.Y = loc_y;
            }
            else
            {
                centerLoc.Y = centerLoc.Y + loc_y;
            }
            control.Location = centerLoc;
        }

        /// <summary>
        /// Holds the last applied scroll-bar value, so repeated reports of the same value do not
        /// move the panel again.
        /// </summary>
        private int last_progress = 0;
        private void VScrollBar_ScrollChangeListener()
        {
            if (vScrollBar.Value == last_progress)
                return;
            if (limitPanel.Height > flowLayoutPanel1.Height)
                return;
            last_progress = vScrollBar.Value;
            float max_height = flowLayoutPanel1.Height - limitPanel.Height;
            // Maps progress back to an offset. Example: 50 with max_height 300 gives Y = -150.
            int newCentMoveY = Convert.ToInt32(((float)last_progress) / 100 * max_height * -1);
            this.ModifyLocation(flowLayoutPanel1, newCentMoveY);
        }
        /// <summary>
        /// With no tiles, the scroll bar is hidden, the panel collapses to height 0, and the empty
        /// placeholder shows tipText (empty by default). Otherwise any placeholder is removed.
        /// </summary>
        private void UpdateFlowlayoutSize(String tipText= "")
        {
            if (flowLayoutPanel1.Controls.Count == 0)
            {
                this.vScrollBar.Visible = false;
                this.flowLayoutPanel1.Height = 0;
                UseEmptyText.ShowEmpty(limitPanel, Properties.Resources.ic_desk_empty, tipText, -40);
            }
            else
            {
                UseEmptyText.RemoveEmpty(limitPanel);
            }
        }

        /// <summary>
        /// Toggled through label1. Every tile gets the new MultiMode and the checked tiles are
        /// counted. In multi-select, the breadcrumb is hidden to show the count and delete label,
        /// label1 reads "完成", and AccessibleName becomes "1".
        /// </summary>
        private void Multi_SwitchClick(object sender, EventArgs e)
        {
            multi_check = !this.multi_check;
            btnSelected.Image = multi_check ? Resources.ic_RdCheck : Resources.ic_RdunCheck;
            int dataCout = 0;
            foreach (PanItemFile item in flowLayoutPanel1.Controls)
            {
                item.MultiMode = multi_check;
                if (item.Checked)
                {
                    dataCout++;
                }
            }
            if (multi_check)
            {
                tvSelected.Text = string.Format(LanguageXmlUtils.GetValue("selected_item", "已选 {0} 项", false), dataCout);
                limitTitle.Visible = false;
                label1.Text = LanguageXmlUtils.GetValue("image_ok", "完成", false);
                btnSelected.AccessibleName = "1";
            }
            else
            {
                limitTitle.Visible = true;
                label1.Text = LanguageXmlUtils.GetValue("check_all", "全选", false);
                btnSelected.AccessibleName = "0";
            }

        }

        /// <summary>
        /// While true, tile clicks toggle checks instead of opening entries or menus.
        /// </summary>
        private bool multi_check = false;
        /// <summary>
        /// Resets only the header and the flag. Both callers load the folder right afterwards, and
        /// the response replaces every tile.
        /// </summary>
        private void CancelMutilCheck()
        {
            multi_check = false;
            btnSelected.Image = WinFrmTalk.Properties.Resources.ic_pan_check0;
            limitTitle.Visible = true;
            label1.Text = LanguageXmlUtils.GetValue("check_all", "全选", false);
            btnSelected.AccessibleName = "0";
        }
        private void Multi_Click(object sender, EventArgs e)
        {
            int dataCout = 0;
            // AccessibleName "1" means select-all is on, and turning it off clears every tile's
            // check. Otherwise multi-select turns on and every tile enters MultiMode. multi_check
            // is not cleared in the first branch, and the header ends in the multi-select layout
            // either way.
            if (btnSelected.AccessibleName == "1")
            {
                btnSelected.AccessibleName = "0";
                btnSelected.Image = WinFrmTalk.Properties.Resources.ic_pan_check0;
            }
            else
            {
                this.multi_check = true;
                btnSelected.AccessibleName = "1";
                btnSelected.Image = WinFrmTalk.Properties.Resources.ic_pan_check1;
            }
            bool multiMode = btnSelected.AccessibleName == "1";
            foreach (PanItemFile item in this.flowLayoutPanel1.Controls)
            {
                if (multiMode)
                {
                    item.MultiMode = true;
                }
                else
                {
                    item.Checked = false;
                }
                if (item.Checked)
                {
                    dataCout++;
                }
            }
            this.tvSelected.Text = string.Format(LanguageXmlUtils.GetValue("selected_item", "已选 {0} 项", false), dataCout);
            this.limitTitle.Visible = false;
            this.label1.Text = LanguageXmlUtils.GetValue("image_ok", "完成", false);
        }

        private void btnDeletion_Click(object sender, EventArgs e)
        {
            int userRole = RoomMemberDao.Instance.GetMemberRole(AffiliateId, Applicate.MyAccount.userId);
            int selectCout = 0;
            int deleteCout = 0;
            StringBuilder builder = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            // Checked tiles are split by permission: allowed ids go into builder and refused names
            // into builder2, each followed by a comma.
            foreach (PanItemFile item in flowLayoutPanel1.Controls)
            {
                bool IsManager = item.ItemData.IsManager(PanType, userRole);
                if (item.Checked)
                {
                    selectCout++;
                    if (IsManager)
                    {
                        deleteCout++;
                        builder.Append(item.ItemData.id);
                        builder.Append(",");
                    }
                    else
                    {
                        builder2.Append(item.ItemData.name);
                        builder2.Append(",");
                    }
                }
            }
            if (selectCout == 0)
            {
                (FindForm() as FrmBase).ShowTip(LanguageXmlUtils.GetValue("no_file_selected", "没有选中任何文件", false), true);
                return;
            }
            // When some checked files are refused, the trailing comma is cut from the names, and
            // the prompt lists them with their count. Example: 5 checked and 3 allowed gives a
            // count of 2.
            if (selectCout > deleteCout)
            {
                builder2.Remove(builder2.Length - 1, 1);
                FrmConfirmPrompt prompt = new FrmConfirmPrompt();
                prompt.TitleText = prompt.ContentText = string.Format(LanguageXmlUtils.GetValue("delete_disk_file_confirm_other_remove", "{0} 以上{1}个文件无权删除, 点击确定可删除选中的其他文件, 删除后,文件将会移入回收站保留30天后将自动彻底删除", false), builder2.ToString(), (selectCout - deleteCout));
                if (prompt.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            else
            {
                FrmConfirmPrompt confirm = new FrmConfirmPrompt
                {
                    TitleText = LanguageXmlUtils.GetValue("delete", "删除", false),
                    ContentText = LanguageXmlUtils.GetValue("delete_disk_file_confirm","文件移入回收站，保留30天后将自动彻底删除，文件所有内容和操作记录都会被删除", false)
                };
                if (confirm.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            // The request is sent only if at least one id was allowed, with a trailing comma, as
            // in "a,b,". On success the folder is reloaded, which also leaves multi-select.
            if (builder.Length > 0)
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/file/delete")
                    .AddParams("fileIds", builder.ToString())
                    .AddParams("isTeam", Convert.ToString(PanType))
                    .AddParams("affiliateId", AffiliateId)
                    .Build().Execute
                    (new Action<bool, Dictionary<string, object>>((success, dataList) =>
                    {
                        if (success)
                        {
                            RefreshCurrentData();
                        }
                    }));
        }

        internal void ShowSearchData(List<PanDataInfo> dataList)
        {
            // Every crumb except the root (Tag "") is removed. The loop runs backwards, so
            // removals don't shift the items not yet visited.
            for (int index = this.titleLayout.Controls.Count - 1; index >= 0; index--)
            {
                Control delete = this.titleLayout.Controls[index];
                if (!Object.Equals(delete.Tag, ""))
                {
                    this.titleLayout.Controls.Remove(delete);
                }
            }
            // With FloderId cleared, RefreshCurrentData afterwards reloads the root rather than
            // the folder that was open.
            this.FloderId = "";
            // The search crumb gets the Tag "search", which Title_MouseClick ignores.
            this.AppendTitle(new PanDataInfo { id = "search", name = "搜索" });

            // Same tile building and height calculation as the HttpLoadData response, with no
            // server request.
            flowLayoutPanel1.Controls.Clear();
            if (!UIUtils.IsNull(dataList))
            {
                int itemWidth = 0;
                int itemTop = 0;
                int itemHeigth = 0;
                foreach (var item in dataList)
                {
                    if (PanType == 0 && item.category == 3)
                    {
                        item.category = 1;
                    }
                    var control = CreateItem(item);
                    this.flowLayoutPanel1.Controls.Add(control);
                    itemHeigth = control.Height + control.Margin.Bottom;
                    itemWidth = itemWidth + control.Width + control.Margin.Left;
                    if (itemWidth > this.flowLayoutPanel1.Width)
                    {
                        itemWidth = control.Width + control.Margin.Left;
                        itemTop += itemHeigth;
                    }
                }
                this.flowLayoutPanel1.Height = itemTop + itemHeigth;
                this.vScrollBar.Visible = (this.flowLayoutPanel1.Height > this.limitPanel.Height);
            }
            UpdateFlowlayoutSize("暂无搜索数据");
        }

        /// <summary>
        /// Disposes the designer container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires btnSelected to Multi_Click, label1 to Multi_SwitchClick,
        /// btnDeletion to btnDeletion_Click and the scroll bar's progress event to
        /// VScrollBar_ScrollChangeListener.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanLayoutMain));
            this.limitPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSelected = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.titleLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.tvSelected = new System.Windows.Forms.Label();
            this.btnDeletion = new System.Windows.Forms.Label();
            this.vScrollBar = new TestListView.XScrollBar();
            this.limitTitle = new System.Windows.Forms.Panel();
            this.limitPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSelected)).BeginInit();
            this.limitTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // limitPanel
            // 
            this.limitPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.limitPanel.Controls.Add(this.flowLayoutPanel1);
            this.limitPanel.Location = new System.Drawing.Point(6, 46);
            this.limitPanel.Name = "limitPanel";
            this.limitPanel.Size = new System.Drawing.Size(607, 517);
            this.limitPanel.TabIndex = 39;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(607, 300);
            this.flowLayoutPanel1.TabIndex = 34;
            // 
            // btnSelected
            // 
            this.btnSelected.Image = global::WinFrmTalk.Properties.Resources.ic_pan_check0;
            this.btnSelected.Location = new System.Drawing.Point(549, 15);
            this.btnSelected.Name = "btnSelected";
            this.btnSelected.Size = new System.Drawing.Size(14, 14);
            this.btnSelected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnSelected.TabIndex = 45;
            this.btnSelected.TabStop = false;
            this.btnSelected.Click += new System.EventHandler(this.Multi_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(150, 151, 153);
            this.label1.Location = new System.Drawing.Point(565, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 17);
            this.label1.TabIndex = 44;
            this.label1.Text = "全选";
            this.label1.Click += new System.EventHandler(this.Multi_SwitchClick);
            // 
            // titleLayout
            // 
            this.titleLayout.Location = new System.Drawing.Point(0, 0);
            this.titleLayout.Name = "titleLayout";
            this.titleLayout.Size = new System.Drawing.Size(529, 32);
            this.titleLayout.TabIndex = 46;
            // 
            // tvSelected
            // 
            this.tvSelected.AutoSize = true;
            this.tvSelected.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvSelected.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.tvSelected.Location = new System.Drawing.Point(13, 12);
            this.tvSelected.Name = "tvSelected";
            this.tvSelected.Size = new System.Drawing.Size(66, 17);
            this.tvSelected.TabIndex = 47;
            this.tvSelected.Text = "已选 99 项";
            // 
            // btnDeletion
            // 
            this.btnDeletion.AutoSize = true;
            this.btnDeletion.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnDeletion.ForeColor = System.Drawing.Color.Red;
            this.btnDeletion.Location = new System.Drawing.Point(85, 12);
            this.btnDeletion.Name = "btnDeletion";
            this.btnDeletion.Size = new System.Drawing.Size(32, 17);
            this.btnDeletion.TabIndex = 48;
            this.btnDeletion.Text = "删除";
            this.btnDeletion.Click += new System.EventHandler(this.btnDeletion_Click);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vScrollBar.BackgroundImage")));
            this.vScrollBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vScrollBar.Location = new System.Drawing.Point(615, 47);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(10, 517);
            this.vScrollBar.TabIndex = 40;
            this.vScrollBar.ScrollChangeListener += new TestListView.XScrollBar.EventProgressHandler(this.VScrollBar_ScrollChangeListener);
            // 
            // limitTitle
            // 
            this.limitTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.limitTitle.Controls.Add(this.titleLayout);
            this.limitTitle.Location = new System.Drawing.Point(15, 7);
            this.limitTitle.Name = "limitTitle";
            this.limitTitle.Size = new System.Drawing.Size(529, 32);
            this.limitTitle.TabIndex = 0;
            // 
            // PanLayoutMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.limitTitle);
            this.Controls.Add(this.btnDeletion);
            this.Controls.Add(this.tvSelected);
            this.Controls.Add(this.btnSelected);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.limitPanel);
            this.Name = "PanLayoutMain";
            this.Size = new System.Drawing.Size(630, 574);
            this.limitPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnSelected)).EndInit();
            this.limitTitle.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
