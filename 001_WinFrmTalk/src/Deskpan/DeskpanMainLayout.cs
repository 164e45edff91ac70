/*
 * A WinForms user control for a cloud disk. Its left column has three tabs: files, transfers and
 * recycle bin. The three pages sit stacked in the same area on the right, and the selected tab's
 * page is brought to the front. SetPanType has to be called first, because it pushes the disk type
 * and affiliate id into all three pages. The Load handler then fetches the capacity and the file
 * list and subscribes to messenger events from file items. The selected tab is kept in mLayout,
 * and several methods switch tabs by hand. The remaining capacity from the server is cached for
 * VerifyCapacity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Deskpan.Domain;
using WinFrmTalk.Deskpan.Items;
using WinFrmTalk.Deskpan.Pages;
using WinFrmTalk.Properties;

namespace WinFrmTalk.Deskpan
{
    public class DeskpanMainLayout : UserControl, IGetRemain
    {
        /// <summary>
        /// Currently selected tab. Its Tag holds the page control it shows. It starts on the file
        /// tab, which matches the file page being topmost after InitializeComponent.
        /// </summary>
        private PanTabItem mLayout;
        /// <summary>
        /// Capacity minus used capacity, set only by a successful size request in HttpLoadDeskInfo.
        /// It stays 0 until then, so VerifyCapacity rejects any positive size for types below 10
        /// before the first successful load.
        /// </summary>
        private long ReCapacity;

        private IContainer components;
        private Label lineTop;
        private Label lineLeft;
        private Label tvTypeName;
        private Label label3;
        private Label label7;
        private Deskprobar viewProgress1;
        private Label label8;
        private Label label9;
        private UserSearch txtSearch;
        private BaseControls.ButtonEx btnCreate;
        private PanTabItem panTabItem1;
        private PanTabItem panTabItem2;
        private PanTabItem panTabItem3;
        private PanLayoutDeletion panLayoutDeletion1;
        private PanLayoutTrans panLayoutTrans1;
        private PanLayoutMain panLayoutMain1;
        private PictureBox btnSwitch;

        /// <summary>
        /// Values handled in this control are 0 and 2 (personal), 1 (organization), 3 (department),
        /// 10 (private chat) and 11 (group). Any value of 10 or more is treated as unlimited
        /// capacity.
        /// </summary>
        public int PanType { get; private set; }
        public string AffiliateId { get; private set; }
        public bool AllowUpload { get; set; }
        public bool ExistUpload { get => this.panLayoutTrans1.ExistUpload; }

        /// <summary>
        /// Places the upload button 10 px left of the search box and keeps its Y. For example, with
        /// the search box at X=435 and the button 96 wide, the button moves to X=329.
        /// </summary>
        internal void FrmMode()
        {
            this.btnCreate.Location = new Point(this.txtSearch.Location.X - this.btnCreate.Width - 10, this.btnCreate.Location.Y);
        }

        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;
            this.label3.Text = LanguageXmlUtils.GetValue("my_files", this.label3.Text);
            // Unlike label3, which falls back to its designer text, this falls back to a fixed
            // default.
            this.btnCreate.Text = LanguageXmlUtils.GetValue("btn_upload_files", "上传文件");
        }

        public DeskpanMainLayout()
        {
            this.InitializeComponent();
            this.LoadLanguageText();
            // Overrides the designer setting PromptHistroy = true.
            this.txtSearch.PromptHistroy = false;
            this.txtSearch.AutoSearch = true;


            // Only the file tab gets the extra true argument, which matches mLayout starting on
            // panTabItem1.
            this.panTabItem1.SetData(LanguageXmlUtils.GetValue("File", "文件"), Resources.ic_pan_tab_floder1, true);
            this.panTabItem2.SetData(LanguageXmlUtils.GetValue("transfer", "传输任务"), Resources.ic_pan_tab_trans);
            this.panTabItem3.SetData(LanguageXmlUtils.GetValue("recycle", "回收站"), Resources.ic_pan_tab_del);

            this.mLayout = this.panTabItem1;
            // Tab_MouseClick and btnSwitch_Click cast these Tags to Control to bring the right
            // page forward, so every tab needs one.
            this.panTabItem1.Tag = this.panLayoutMain1;
            this.panTabItem2.Tag = this.panLayoutTrans1;
            this.panTabItem3.Tag = this.panLayoutDeletion1;

            // Transfer count changes from the transfer page feed the badge on the transfer tab
            // through UpdateUnCount.
            this.panLayoutTrans1.CountChanged = this.UpdateUnCount;

            // When Program.IsRuning is false, no load handler is attached. Nothing is fetched, no
            // messenger subscription is made, and the designer defaults stay on screen.
            if (Program.IsRuning)
            {
                this.Load += this.DeskpanMainLayout_Load;
            }
        }

        /// <summary>
        /// 设置网盘类型
        /// </summary>
        public void SetPanType(int type, string affiliateId, bool allowUpload = true)
        {
            // The properties are stored before the pages are updated because later calls
            // (capacity, upload, search) read PanType and AffiliateId from this control.
            this.PanType = type;
            this.AffiliateId = affiliateId;
            this.AllowUpload = allowUpload;
            this.panLayoutDeletion1.SetPanType(type, affiliateId);
            this.panLayoutTrans1.SetPanType(type, affiliateId);
            this.panLayoutMain1.SetPanType(type, affiliateId);

            // The transfer and recycle pages get this control as their Remain, which gives them a
            // route back to capacity and list methods such as VerifyCapacity and UpdateCapacity.
            this.panLayoutTrans1.Remain = this;
            this.panLayoutDeletion1.Remain = this;


            // Types 0 and 2 share the personal label. An unlisted type leaves tvTypeName as it
            // was, so label7 copies the previous text.
            switch (type)
            {
                case 0:
                case 2:
                    //个人网盘
                    this.tvTypeName.Text = LanguageXmlUtils.GetValue("personal_storage", "个人网盘");
                    break;
                case 1:
                    //组织网盘
                    this.tvTypeName.Text = LanguageXmlUtils.GetValue("company_storage", "组织网盘");
                    break;
                case 3:
                    //部门网盘
                    this.tvTypeName.Text = LanguageXmlUtils.GetValue("department_storage", "部门网盘");
                    break;
                case 10:
                    //私聊网盘
                    this.tvTypeName.Text = LanguageXmlUtils.GetValue("chat_storage", "私聊网盘");
                    break;
                case 11:
                    //群组网盘
                    this.tvTypeName.Text = LanguageXmlUtils.GetValue("group_storage", "群组网盘");
                    break;
                default:
                    break;
            }

            this.label7.Text = this.tvTypeName.Text;
            // The switch icon is shown only for types 1 and 2, because btnSwitch_Click toggles
            // between exactly those two.
            this.btnSwitch.Visible = (type == 1 /*公共*/ || type == 2 /*个人*/);
        }


        public void DeskpanMainLayout_Load(object sender, EventArgs e)
        {
            // Capacity and the root file list are requested when the control first loads, not when
            // SetPanType is called.
            this.HttpLoadDeskInfo();
            this.panLayoutMain1.HttpLoadData();
            // File items publish detail, share and download requests under these keys. The
            // handlers pass them on to the main or transfer page.
            Messenger.Default.Register<PanDataInfo>(this, "pan_file_detail", this.ItemDetailClick);
            Messenger.Default.Register<PanDataInfo>(this, "pan_file_limit", this.ItemLimitClick);
            Messenger.Default.Register<PanDataInfo>(this, "pan_trans_down", this.ItemClickDown);
        }

        // 获取网盘容量：
        private void HttpLoadDeskInfo()
        {
            // Chat and group disks skip the request. The usage text reads unlimited, the percent
            // text reads 0% and the bar is drawn full. ReCapacity is left unchanged, because
            // VerifyCapacity never reads it for these types.
            if (this.PanType >= 10)
            {
                this.label8.Text = LanguageXmlUtils.GetValue("unlimited", "无限");
                this.label9.Text = string.Format("0%");
                this.viewProgress1.Progress = 100;
                this.viewProgress1.Invalidate();
                return;
            }

            // The PanType value is sent as isTeam.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/size/get")
            .AddParams("isTeam", Convert.ToString(this.PanType))
            .Build(false)
            .Execute((suus, data) =>
            {
                // On failure, the labels, bar and ReCapacity keep their previous values.
                if (suus)
                {
                    var capacity = UIUtils.DecodeFloat(data, "capacity");
                    var usedCapacity = UIUtils.DecodeFloat(data, "usedCapacity");
                    // For example, with capacity 1000 and used 250, ReCapacity becomes 750,
                    // progress becomes 25, label9 shows "25%", and label8 shows both sizes
                    // formatted by PanUtils.Fromat.
                    this.ReCapacity = Convert.ToInt64(capacity - usedCapacity);
                    var progress = Convert.ToSingle((usedCapacity / capacity) * 100);
                    this.label8.Text = $"{PanUtils.Fromat(usedCapacity)}/{PanUtils.Fromat(capacity)}";
                    this.label9.Text = $"{progress:0}%";
                    this.viewProgress1.Progress = progress;
                    this.viewProgress1.Invalidate();
                }
            });
        }

        /// <summary>
        /// A click on the tab that is already selected does nothing. Otherwise the old tab is
        /// deselected, its page is replaced by the clicked tab's page, and the button text and data
        /// refresh are chosen per tab.
        /// </summary>
        private void Tab_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.mLayout != sender)
            {
                if (this.mLayout != null) this.mLayout.Selected = false;
                this.mLayout = sender as PanTabItem;
                (this.mLayout.Tag as Control).BringToFront();
                // Search applies only to the file page, so the box is hidden on the other two
                // tabs.
                this.txtSearch.Visible = this.mLayout == this.panTabItem1;
                if (this.mLayout == this.panTabItem1)
                {
                    this.btnCreate.Text = LanguageXmlUtils.GetValue("btn_upload_files", "上传文件");
                    this.panLayoutMain1.RefreshCurrentData();
                }
                else if (this.mLayout == this.panTabItem2)
                {
                    this.btnCreate.Text = LanguageXmlUtils.GetValue("btn_upload_files", "上传文件");
                    this.panLayoutTrans1.UpdateFlowlayoutSize();
                }
                else if (this.mLayout == this.panTabItem3)
                {
                    // On the recycle tab the same button clears the bin; btnCreate_Click checks
                    // for this tab first.
                    this.btnCreate.Text = LanguageXmlUtils.GetValue("clear_recycle", "清空回收站");
                    this.panLayoutDeletion1.HttpLoadData();
                }
            }
        }

        private void topLayout_MouseDown(object sender, MouseEventArgs e)
        {
            // Raises this control's own MouseDown, so listeners on the control also see presses on
            // the top area.
            this.OnMouseDown(e);
        }

        /// <summary>
        /// 上传文件点击事件
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            // When the recycle bin is showing, the button clears the bin instead of uploading.
            if (this.mLayout == this.panTabItem3)
            { 
                this.panLayoutDeletion1.ClearAllData();
                return;
            }

            // A null or empty FloderId means the organization disk's root, where uploads are
            // refused.
            if (this.PanType == 1/*组织网盘*/ && this.panLayoutMain1.FloderId.IsNull())
            {
                (this.FindForm() as FrmBase).ShowTip(LanguageXmlUtils.GetValue("directory_cannot_upload", "组织网盘根目录无法上传文件"), true);
                return;
            }

            // This check comes after the root check, so the root message wins when both apply.
            if (!this.AllowUpload)
            {
                (this.FindForm() as FrmBase).ShowTip(LanguageXmlUtils.GetValue
                    ("the_administrator_has_prohibited_group_members_from_uploading_files", "管理员已禁止群成员上传文件"), true);
                return;
            }

            // The upload menu opens 5 px below the button. Its three actions are then routed to
            // the folder, file and create-folder handlers below.
            FrmUploadFile frmUploadFile = new FrmUploadFile();
            Point clickP = this.PointToScreen(this.btnCreate.Location);
            clickP = new Point(clickP.X, clickP.Y + this.btnCreate.Height + 5);
            frmUploadFile.Location = clickP;
            frmUploadFile.Show();

            frmUploadFile.Click_UploadFloder = this.ClickUploadFloder;
            frmUploadFile.Click_UPloadFile = this.ClickUploadFlie;
            frmUploadFile.Click_CreateFloder = this.ClickCreateFloder;
        }

        /// <summary>
        /// 上传文件夹
        /// </summary>
        public void ClickUploadFloder()
        {
            FolderBrowserDialog openFileDialog = new FolderBrowserDialog
            {
                Description = "选择文件夹.."
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                DirectoryInfo directory = new DirectoryInfo(openFileDialog.SelectedPath);
                // The selected local directory becomes a remote folder of the same name under the
                // current folder.
                HttpCreateFloderAndUpload(directory);
            }
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        public void ClickUploadFlie()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = true;
            ofd.Title = "请选择文件";
            ofd.Filter = "所有文件(*.*)|*.*";

            // Every selected file is queued. The first call switches to the transfer tab, and
            // later calls find it already selected.
            if (ofd.ShowDialog(this.FindForm()) == DialogResult.OK)
            {
                var flieName = ofd.FileName;
                foreach (var p in ofd.FileNames)
                {
                    this.HttpUploadFile(p, true);
                }
            }
        }

        /// <summary>
        /// 创建文件夹
        /// </summary>
        public void ClickCreateFloder()
        {
            FrmCreateFloder frmCreateFloder = new FrmCreateFloder();
            frmCreateFloder.Show();
            // The folder is created only when the dialog confirms with a name. Passing true
            // switches to the file tab once it succeeds.
            frmCreateFloder.ConfirmClick = (name) =>
            {
                this.HttpCreateFloder(name, true);
            };
        }

        /// <summary>
        /// 网络创建文件夹
        /// </summary>
        /// <param name="floderName"></param>
        public void HttpCreateFloder(string floderName, bool into)
        {
            // The new folder's parent is the main page's current folder, read when the request is
            // built.
            var floderlId = this.panLayoutMain1.FloderId;

            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/folder/add")
            .AddParams("isTeam", Convert.ToString(this.PanType))
            .AddParams("pId", floderlId)
            .AddParams("folderName", floderName)
            .AddParams("affiliateId", this.AffiliateId)
            .Build(false)
            .ExecuteJson<PanDataInfo>((success, dataList) =>
            {
                // On failure, or when into is false, nothing changes on screen.
                if (success && into)
                {
                    if (this.mLayout != this.panTabItem1)
                    {
                        this.mLayout.Selected = false;
                        this.mLayout = this.panTabItem1;
                        this.mLayout.Selected = true;
                        this.txtSearch.Visible = true;
                        this.btnCreate.Text = LanguageXmlUtils.GetValue("btn_upload_files", "上传文件");
                        this.panLayoutMain1.BringToFront();
                    }

                    // The folder returned by the server is passed to the main page's HttpLoadData.
                    this.panLayoutMain1.HttpLoadData(dataList);
                }
            });
        }

        /// <summary>
        /// 网络创建文件夹并上传
        /// </summary>
        /// <param name="floder"></param>
        public void HttpCreateFloderAndUpload(DirectoryInfo floder)
        {
            var floderlId = this.panLayoutMain1.FloderId;
            var floderName = floder.Name;

            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/folder/add")
            .AddParams("isTeam", Convert.ToString(this.PanType))
            .AddParams("pId", floderlId)
            .AddParams("folderName", floderName)
            .AddParams("affiliateId", this.AffiliateId)
            .Build(false)
            .ExecuteJson<PanDataInfo>((success, dataList) =>
            {
                if (success)
                {
                    // GetFiles returns only the directory's top-level files, so subfolders and
                    // their contents are not queued.
                    var files = floder.GetFiles();
                    FileInfo[] info2s = files;
                    for (var i = 0; i < info2s.Length; i++)
                    {
                        var item = info2s[i];
                        // Each file is queued under the id of the newly created remote folder, not
                        // the current one.
                        this.panLayoutTrans1.PushUploadTask(item.FullName, dataList.id);
                    }

                    if (this.mLayout != this.panTabItem1)
                    {
                        this.mLayout.Selected = false;
                        this.mLayout = this.panTabItem1;
                        this.mLayout.Selected = true;
                        this.txtSearch.Visible = true;
                        this.btnCreate.Text = LanguageXmlUtils.GetValue("btn_upload_files", "上传文件");
                        this.panLayoutMain1.BringToFront();
                    }

                    // The current folder is reloaded so the new folder appears.
                    this.panLayoutMain1.RefreshCurrentData();
                }
            });
        }

        /// <summary>
        /// 网络添加文件
        /// </summary>
        /// <param name="filePath"></param>
        public void HttpUploadFile(string filePath, bool into)
        {
            // With into set, the view switches to the transfer tab so the new task is visible.
            // With into false, the current tab stays.
            if (into && this.mLayout != this.panTabItem2)
            {
                this.mLayout.Selected = false;
                this.mLayout = this.panTabItem2;
                this.mLayout.Selected = true;
                this.txtSearch.Visible = false;
                this.btnCreate.Text = LanguageXmlUtils.GetValue("btn_upload_files", "上传文件");
                this.panLayoutTrans1.BringToFront();
            }

            // The destination is whichever folder the main page has open at the moment of the
            // call.
            this.panLayoutTrans1.PushUploadTask(filePath, this.panLayoutMain1.FloderId);
        }

        private void btnSwitch_Click(object sender, EventArgs e)
        {
            // Toggles between organization (1) and personal (2) with an empty affiliate id. Any
            // other type maps to 1, but the icon is only visible for 1 and 2.
            this.SetPanType(this.PanType == 1 ? 2 : 1, "");
            this.HttpLoadDeskInfo();
            // After switching disks, the view returns to the file tab before the root list is
            // reloaded.
            if (this.mLayout != this.panTabItem1)
            {
                if (this.mLayout != null) this.mLayout.Selected = false;
                this.mLayout = this.panTabItem1;
                this.mLayout.Selected = true;
                this.txtSearch.Visible = true;
                (this.mLayout.Tag as Control).BringToFront();
                this.btnCreate.Text = LanguageXmlUtils.GetValue("btn_upload_files", "上传文件");
            }

            this.panLayoutMain1.HttpLoadData();
        }

        /// <summary>
        /// 更新传输数量
        /// </summary>
        /// <param name="count"></param>
        public void UpdateUnCount(int count)
        {
            this.panTabItem2.UnCount = count;
        }

        /// <summary>
        /// Any open search result window is closed first. Empty text only closes it and runs no
        /// search.
        /// </summary>
        private void txtSearch_SearchEvent(string text)
        {
            var frm = Applicate.GetWindow<PanSearchResult>();
            if (frm != null)
            {
                frm.Close();
            }

            if (!text.IsNull()) this.HttpSearchFile(text);
        }

        public void HttpSearchFile(string text)
        {
            // Searches under the current folder and asks for page 0 with up to 100 results.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/file/search")
            .AddParams("isTeam", Convert.ToString(this.PanType))
            .AddParams("fileId", this.panLayoutMain1.FloderId)
            .AddParams("fileName", text)
            .AddParams("page", "0")
            .AddParams("size", "100")
            .AddParams("affiliateId", this.AffiliateId)
            .Build(false)
            .ExecuteJson<List<PanDataInfo>>((success, dataList) =>
            {
                //搜索结果窗体
                this.panLayoutMain1.ShowSearchData(dataList);
            });
        }

        /// <summary>
        /// 验证容量
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public bool VerifyCapacity(long size)
        {
            // Chat and group disks always pass. For other types the size is compared with the
            // cached ReCapacity: with 750 remaining, a size of 750 passes and 751 fails.
            if (this.PanType >= 10) return true;
            return this.ReCapacity >= size;
        }

        /// <summary>
        /// 更新容量
        /// </summary>
        public void UpdateCapacity()
        {
            // Re-runs the capacity request, so the labels, bar and ReCapacity update once it
            // returns.
            this.HttpLoadDeskInfo();
        }

        public void UpdateFileList()
        {
            this.panLayoutMain1.HttpLoadData();
        }

        /// <summary>
        /// 详情
        /// </summary>
        /// <param name="data"></param>
        private void ItemDetailClick(PanDataInfo data)
        {
            this.panLayoutMain1.ItemDetailClick(data);
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <param name="data"></param>
        private void ItemLimitClick(PanDataInfo data)
        {
            this.panLayoutMain1.ItemLimitClick(data);
        }

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="data"></param>
        private void ItemClickDown(PanDataInfo data)
        {
            // A file whose id is already in the transfer list is not queued again; a tip is shown
            // instead.
            if (!this.panLayoutTrans1.ExistDownTask(data.id))
            {
                this.panLayoutTrans1.PushDownloadTask(data);
            }
            else
            {
                (this.FindForm() as FrmBase).ShowTip(
                    LanguageXmlUtils.GetValue("this_file_is_already_in_the_transfer_list", "此文件已在传输列表中"), true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three pages share location (200, 46) and size 630x590, so only the frontmost one is
        /// seen. Because panLayoutMain1 is added to Controls before the other two, it starts on
        /// top. btnSwitch starts hidden until SetPanType shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.lineTop = new Label();
            this.lineLeft = new Label();
            this.tvTypeName = new Label();
            this.label3 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.panLayoutMain1 = new PanLayoutMain();
            this.panLayoutTrans1 = new PanLayoutTrans();
            this.panLayoutDeletion1 = new PanLayoutDeletion();
            this.panTabItem3 = new PanTabItem();
            this.panTabItem2 = new PanTabItem();
            this.panTabItem1 = new PanTabItem();
            this.btnCreate = new BaseControls.ButtonEx();
            this.txtSearch = new UserSearch();
            this.viewProgress1 = new Deskprobar();
            this.btnSwitch = new PictureBox();
            ((ISupportInitialize)this.btnSwitch).BeginInit();
            this.SuspendLayout();
            // 
            // lineTop
            // 
            this.lineTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lineTop.BackColor = Color.FromArgb(235, 235, 235);
            this.lineTop.Location = new Point(0, 45);
            this.lineTop.Name = "lineTop";
            this.lineTop.Size = new Size(830, 1);
            this.lineTop.TabIndex = 0;
            // 
            // lineLeft
            // 
            this.lineLeft.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lineLeft.BackColor = Color.FromArgb(235, 235, 235);
            this.lineLeft.Location = new Point(199, 46);
            this.lineLeft.Name = "lineLeft";
            this.lineLeft.Size = new Size(1, 550);
            this.lineLeft.TabIndex = 1;
            // 
            // tvTypeName
            // 
            this.tvTypeName.AutoSize = true;
            this.tvTypeName.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.tvTypeName.ForeColor = Color.FromArgb(50, 50, 51);
            this.tvTypeName.Location = new Point(18, 12);
            this.tvTypeName.Name = "tvTypeName";
            this.tvTypeName.Size = new Size(42, 21);
            this.tvTypeName.TabIndex = 3;
            this.tvTypeName.Text = "云盘";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label3.ForeColor = Color.FromArgb(50, 50, 51);
            this.label3.Location = new Point(18, 61);
            this.label3.Name = "label3";
            this.label3.Size = new Size(65, 20);
            this.label3.TabIndex = 4;
            this.label3.Text = "我的文件";
            // 
            // label7
            // 
            this.label7.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label7.ForeColor = Color.FromArgb(150, 151, 153);
            this.label7.Location = new Point(18, 564);
            this.label7.Name = "label7";
            this.label7.Size = new Size(51, 20);
            this.label7.TabIndex = 8;
            this.label7.Text = "私人盘";
            // 
            // label8
            // 
            this.label8.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label8.AutoSize = true;
            this.label8.BackColor = Color.Transparent;
            this.label8.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label8.ForeColor = Color.FromArgb(50, 50, 51);
            this.label8.Location = new Point(18, 601);
            this.label8.Name = "label8";
            this.label8.Size = new Size(51, 20);
            this.label8.TabIndex = 11;
            this.label8.Text = "私人盘";
            // 
            // label9
            // 
            this.label9.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label9.BackColor = Color.Transparent;
            this.label9.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.label9.ForeColor = Color.FromArgb(150, 151, 153);
            this.label9.Location = new Point(138, 601);
            this.label9.Name = "label9";
            this.label9.Size = new Size(46, 20);
            this.label9.TabIndex = 12;
            this.label9.Text = "100%";
            this.label9.TextAlign = ContentAlignment.TopRight;
            // 
            // panLayoutMain1
            // 
            this.panLayoutMain1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panLayoutMain1.Location = new Point(200, 46);
            this.panLayoutMain1.Name = "panLayoutMain1";
            this.panLayoutMain1.Size = new Size(630, 590);
            this.panLayoutMain1.TabIndex = 43;
            // 
            // panLayoutTrans1
            // 
            this.panLayoutTrans1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panLayoutTrans1.BackColor = Color.White;
            this.panLayoutTrans1.Location = new Point(200, 46);
            this.panLayoutTrans1.Name = "panLayoutTrans1";
            this.panLayoutTrans1.Size = new Size(630, 590);
            this.panLayoutTrans1.TabIndex = 42;
            // 
            // panLayoutDeletion1
            // 
            this.panLayoutDeletion1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panLayoutDeletion1.BackColor = Color.White;
            this.panLayoutDeletion1.Location = new Point(200, 46);
            this.panLayoutDeletion1.Name = "panLayoutDeletion1";
            this.panLayoutDeletion1.Selected = false;
            this.panLayoutDeletion1.Size = new Size(630, 590);
            this.panLayoutDeletion1.TabIndex = 41;
            // 
            // panTabItem3
            // 
            this.panTabItem3.BackColor = Color.White;
            this.panTabItem3.Location = new Point(10, 182);
            this.panTabItem3.Name = "panTabItem3";
            this.panTabItem3.Selected = false;
            this.panTabItem3.Size = new Size(180, 36);
            this.panTabItem3.TabIndex = 40;
            this.panTabItem3.UnCount = 0;
            this.panTabItem3.MouseClick += this.Tab_MouseClick;
            // 
            // panTabItem2
            // 
            this.panTabItem2.BackColor = Color.White;
            this.panTabItem2.Location = new Point(10, 140);
            this.panTabItem2.Name = "panTabItem2";
            this.panTabItem2.Selected = false;
            this.panTabItem2.Size = new Size(180, 36);
            this.panTabItem2.TabIndex = 39;
            this.panTabItem2.UnCount = 0;
            this.panTabItem2.MouseClick += this.Tab_MouseClick;
            // 
            // panTabItem1
            // 
            this.panTabItem1.BackColor = Color.White;
            this.panTabItem1.Location = new Point(10, 98);
            this.panTabItem1.Name = "panTabItem1";
            this.panTabItem1.Selected = false;
            this.panTabItem1.Size = new Size(180, 36);
            this.panTabItem1.TabIndex = 38;
            this.panTabItem1.UnCount = 0;
            this.panTabItem1.MouseClick += this.Tab_MouseClick;
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCreate.BackColor = Color.FromArgb(230, 229, 229);
            this.btnCreate.EnterColor = Color.FromArgb(26, 173, 25);
            this.btnCreate.FillColor = Color.FromArgb(49, 201, 49);
            this.btnCreate.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnCreate.ForeColor = Color.White;
            this.btnCreate.FrameColor = Color.FromArgb(49, 201, 49);
            this.btnCreate.Location = new Point(726, 10);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Raduis = 6;
            this.btnCreate.Size = new Size(96, 26);
            this.btnCreate.TabIndex = 32;
            this.btnCreate.Text = "上传文件";
            this.btnCreate.Click += this.btnCreate_Click;
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.txtSearch.AutoSearch = true;
            this.txtSearch.BackColor = Color.FromArgb(246, 246, 246);
            this.txtSearch.Content = "";
            this.txtSearch.Cursor = Cursors.Hand;
            this.txtSearch.FillColor = Color.FromArgb(246, 246, 246);
            this.txtSearch.Location = new Point(435, 10);
            this.txtSearch.LoseFocusResume = false;
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.OnSearchClick = null;
            this.txtSearch.PromptHistroy = true;
            this.txtSearch.SearchPadding = 6;
            this.txtSearch.Size = new Size(280, 26);
            this.txtSearch.TabIndex = 13;
            this.txtSearch.SearchEvent += this.txtSearch_SearchEvent;
            // 
            // viewProgress1
            // 
            this.viewProgress1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.viewProgress1.BackProgressColor = Color.WhiteSmoke;
            this.viewProgress1.ForeColor = Color.FromArgb(49, 201, 49);
            this.viewProgress1.Location = new Point(18, 591);
            this.viewProgress1.Name = "viewProgress1";
            this.viewProgress1.Progress = 30F;
            this.viewProgress1.Size = new Size(164, 5);
            this.viewProgress1.TabIndex = 10;
            this.viewProgress1.Weight = 10F;
            // 
            // btnSwitch
            // 
            this.btnSwitch.Image = Resources.ic_pan_switch;
            this.btnSwitch.Location = new Point(84, 61);
            this.btnSwitch.Name = "btnSwitch";
            this.btnSwitch.Size = new Size(20, 20);
            this.btnSwitch.SizeMode = PictureBoxSizeMode.CenterImage;
            this.btnSwitch.TabIndex = 44;
            this.btnSwitch.TabStop = false;
            this.btnSwitch.Visible = false;
            this.btnSwitch.Click += this.btnSwitch_Click;
            // 
            // DeskpanMainLayout
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.btnSwitch);
            this.Controls.Add(this.panLayoutMain1);
            this.Controls.Add(this.panLayoutTrans1);
            this.Controls.Add(this.panLayoutDeletion1);
            this.Controls.Add(this.panTabItem3);
            this.Controls.Add(this.panTabItem2);
            this.Controls.Add(this.panTabItem1);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.viewProgress1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tvTypeName);
            this.Controls.Add(this.lineLeft);
            this.Controls.Add(this.lineTop);
            this.Name = "DeskpanMainLayout";
            this.Size = new Size(830, 636);
            ((ISupportInitialize)this.btnSwitch).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
