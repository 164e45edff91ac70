/*
 * Shows a scrolling list of file transfer rows (PanItemTrans) for uploads and downloads, capped at
 * 20 rows, and keeps at most five of them running at once. Rows enter through PushUploadTask or
 * PushDownloadTask. Each row's StateChanged callback points at NotifyTransChanged, which refreshes
 * the running count, starts one waiting row when a slot is free, resizes the list and reports the
 * count through CountChanged. Scrolling moves flowLayoutPanel1 up inside limitPanel, driven either
 * by the mouse wheel or by xScrollBar1's 0–100 progress. The pause button doubles as a delete-all
 * button while the resume button is visible, and UpdateState switches between the two modes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Deskpan.Items;
using WinFrmTalk.Deskpan.Domain;
using WinFrmTalk.Controls;
using DownxLibrary;

namespace WinFrmTalk.Deskpan.Pages
{
    public partial class PanLayoutTrans : UserControl
    {
        /// <summary>
        /// The row count is checked against this before any row is added; a full list shows a tip
        /// and adds nothing.
        /// </summary>
        const int MaxQueneCount = 20;   // 队列中的最大任务数量
        const int MaxUploadCount = 5;  // 并行上传的数量
        const int MaxDownCount = 5;  // 并行下载的数量

        public int PanType { get; private set; }    // 0:个人盘 1:企业盘
        public string AffiliateId { get; private set; }    //企业盘的唯一ID
        public IGetRemain Remain { get; internal set; }    //获取剩余容量
        public Action<int> CountChanged { get; internal set; }    //当前任务数量发生变化

        public bool ExistUpload
        {
            get
            {
                // True as soon as any row reports Uploading; false for an empty list.
                foreach (PanItemTrans item in flowLayoutPanel1.Controls)
                {
                    if (item.Uploading)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private void LoadLanguageText()
        {
            // With multi-language off, the Chinese texts set in the designer stay as they are.
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
            this.tvLoadCount.Text = LanguageXmlUtils.GetValue("processing", "进行中", false);
            this.btnUpload2.Text = LanguageXmlUtils.GetValue("all_upload", "全部上传", false);
            this.btnPause2.Text = LanguageXmlUtils.GetValue("all_pause", "全部暂停", false);
        }

        public PanLayoutTrans()
        {
            InitializeComponent();
            LoadLanguageText();
            // Subscribes limitPanel and the controls already inside it; rows added later are
            // subscribed one by one in CreateItem and CreateDownItem.
            AddCrlMouseWheel(limitPanel);
            // Starts in the default mode: pause-all text, resume button hidden.
            this.UpdateState();
        }
        #region 计算数量等参数
        /// <summary>
        /// Counts every row whose Uploading flag is set. This one count is used as the running
        /// total for both the upload and the download limits.
        /// </summary>
        private int GetUpLoadCount()
        {
            int cnt = 0;
            foreach (PanItemTrans item in flowLayoutPanel1.Controls)
            {
                if (item.Uploading)
                {
                    cnt += 1;
                }
            }
            return cnt;
        }
        #endregion

        #region 初始化面板状态
        internal void SetPanType(int type, string affiliateId)
        {
            // These values are read only when a row is created, so this must be called before
            // upload tasks are pushed; rows already in the list keep the values they were given.
            this.PanType = type;
            this.AffiliateId = affiliateId;
        }
        #endregion

        #region 创建项目
        /* 创建上传中的项目 */
        private Control CreateItem(string filePath, string floderId = "", bool upload = false)
        {
            PanItemTrans item = new PanItemTrans();
            // Remain and the panel settings are handed to the row at creation time.
            item.Remain = this.Remain;
            item.SetItemData(filePath, floderId, upload, this.PanType, this.AffiliateId);
            item.Margin = new Padding(0, 0, 0, 0);
            // Every state change of the row calls back into NotifyTransChanged, which is how a row
            // that stops running lets a waiting one start.
            item.StateChanged = NotifyTransChanged;
            AddCrlMouseWheel(item);
            return item;
        }

        /* 添加上传任务并启动 */
        internal void PushUploadTask(string filePath, string floderId = "")
        {
            // Past 20 rows nothing is added and the form's tip is shown. A new row is created with
            // upload set to true only while fewer than five rows are running.
            if (flowLayoutPanel1.Controls.Count < MaxQueneCount)
            {
                bool upload = GetUpLoadCount() < MaxUploadCount;
                Control item = CreateItem(filePath, floderId, upload);
                this.flowLayoutPanel1.Controls.Add(item);
                this.UpdateFlowlayoutSize();
                this.NotifyTransChanged();
            }
            else
            {
                (this.FindForm() as FrmBase).ShowTip(string.Format("队列中最多只能有{0}个文件", MaxQueneCount), true);
            }
        }

        /* 通知状态发生变化 */
        private void NotifyTransChanged()
        {
            int cnt = GetUpLoadCount();
            this.tvLoadCount.Text = string.Format(LanguageXmlUtils.GetValue("processing", "进行中", false) + "({0})", cnt);
            // When a waiting row can start, only the first one found is started and the method
            // returns here, skipping the resize and the CountChanged call for this pass.
            if (WaitAvailable()) // 有等待的任务
            {
                foreach (PanItemTrans item in flowLayoutPanel1.Controls)
                {
                    if (item.Waiting)
                    {
                        if (item.isDownLoad)
                            item.StartDownloadFile();
                        else
                            item.StartUploadFile();
                        return;
                    }
                }
            }
            this.UpdateFlowlayoutSize();
            this.CountChanged?.Invoke(cnt);
        }

        private bool WaitAvailable()
        {
            // Example: four running rows and one waiting give true; five running give false even
            // with rows waiting. A waiting row is skipped by continue, so it is never counted as
            // running.
            bool availableWaiting = false;
            int inprocCount = 0;
            foreach (PanItemTrans item in flowLayoutPanel1.Controls)
            {
                if (item.Waiting)
                {
                    availableWaiting = true;
                    continue;
                }

                if (item.Uploading)
                {
                    inprocCount += 1;
                    if (inprocCount > MaxUploadCount)
                    {   // 正在执行的任务太多了
                        return false;
                    }
                }
            }
            return availableWaiting && inprocCount < MaxUploadCount;
        }

        /* 更新滚动面板的内容 */
        internal void UpdateFlowlayoutSize()
        {
            // The rows' own heights (73 px each). For example, 8 items give 584 px, which is more
            // than the 517 px viewport, so the scrollbar is shown. With no items the height is 0
            // and the empty placeholder is shown instead.
            int height = 0;
            foreach (Control item in flowLayoutPanel1.Controls)
            {
                height += item.Height;
            }
            this.flowLayoutPanel1.Height = height;
            this.xScrollBar1.Visible = flowLayoutPanel1.Height > limitPanel.Height;
            if (flowLayoutPanel1.Height == 0)
            {
                WinFrmTalk.Controls.UseEmptyText.ShowEmpty(limitPanel, Properties.Resources.ic_desk_empty_trans, "", -40);
            }
            else
            {
                WinFrmTalk.Controls.UseEmptyText.RemoveEmpty(limitPanel);
            }
        }
        #endregion

        #region 全部暂停/全部删除
        private void btnPause2_Click(object sender, EventArgs e)
        {
            // The resume button is only visible after a pause, so in that mode this button acts as
            // delete-all. Downloads are cancelled through Downloader by each row's floderId, then
            // every row is removed and the count reported as zero.
            if (this.btnUpload2.Visible)
            {//全部删除
                foreach (PanItemTrans item in flowLayoutPanel1.Controls)
                {
                    if (item.isDownLoad)
                    {
                        Downloader.Instance.DownUrl(item.floderId).Cancel();
                    }
                }
                flowLayoutPanel1.Controls.Clear();
                this.CountChanged?.Invoke(0);
                this.UpdateState();
            }
            else
            {//全部暂停
                int cnt = 0;
                foreach (PanItemTrans item in flowLayoutPanel1.Controls)
                {
                    if (item.Uploading)
                    {
                        item.PauseTask();
                        cnt += 1;
                    }
                }
                // The button only switches to delete mode if at least one row was actually paused.
                if (cnt > 0)
                {
                    this.UpdateState(false);
                }
            }
        }

        private void UpdateState(bool def = true)
        {
            // def true is the normal mode; false turns this button into delete-all and shows the
            // resume button.
            btnPause2.Text = def ? LanguageXmlUtils.GetValue("all_pause", "全部暂停", false) : LanguageXmlUtils.GetValue("all_delete", "全部删除", false);
            btnUpload2.Visible = !def;
        }

        private void btnUpload2_Click(object sender, EventArgs e)
        {
            foreach (PanItemTrans item in flowLayoutPanel1.Controls)
            {
                if (item.Pauseing)
                {
                    // A paused download resumes as a download, like its own restore button. Past
                    // the parallel limit a row waits, and starts when a running one ends.
                    if (GetUpLoadCount() >= MaxUploadCount)
                        item.WaitTask();
                    else if (item.isDownLoad)
                        item.StartDownloadFile();
                    else
                        item.StartUploadFile();
                }
            }
            // Returns to normal mode even when no row was paused.
            this.UpdateState(true);
        }

        #endregion

        #region 内容滚动
        /// <summary>
        /// Recursive, so a wheel turn over any nested child of a row still scrolls the list.
        /// </summary>
        private void AddCrlMouseWheel(Control crl)
        {
            crl.MouseWheel += new MouseEventHandler(View_MouseWheel);
            AddCrlMouseWheelList(crl.Controls);
        }

        private void AddCrlMouseWheelList(Control.ControlCollection controls)
        {
            if (controls == null)
                return;
            foreach (Control item in controls)
            {
                this.AddCrlMouseWheel(item);
            }
        }

        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            // Nothing to scroll when the list fits in the viewport.
            if (this.limitPanel.Height > flowLayoutPanel1.Height)
            {
                return;
            }
            // perHeight is how far the list can move up, and Location.Y is kept between 0 and
            // -perHeight. Example: a 584 px list in a 517 px viewport gives 67. At Y -40 a
            // downward turn (-40) would reach -80, so delta is clamped to 40 - 67 = -27 and Y ends
            // at -67.
            float perHeight = flowLayoutPanel1.Height - this.limitPanel.Height;
            int delta = e.Delta > 0 ? 40 : -40;
            if (this.flowLayoutPanel1.Location.Y + delta > 0)
            {//最大值
                delta = -this.flowLayoutPanel1.Location.Y;
            }
            else if ((this.flowLayoutPanel1.Location.Y + delta) < -perHeight)
            {//最小值
                delta = Math.Abs(this.flowLayoutPanel1.Location.Y) - (int)perHeight;
            }
            ModifyLocation(flowLayoutPanel1, delta, false);

            // Turns the offset into a 0–100 percentage for the scrollbar; at Y -67 with perHeight
            // 67 this is 100.
            int value = Math.Abs(this.flowLayoutPanel1.Location.Y) * 100 / ((int)perHeight);
            xScrollBar1.SetProgress(value);
        }

        /// <summary>
        /// With abs the value becomes the new Y; otherwise it is added to the current Y. Location
        /// is a Point struct, so the changed copy must be assigned back.
        /// </summary>
        private void ModifyLocation(Control control, int loc_y, bool abs = true)
        {
            var p = control.Location;
            if (abs)
                p.Y = loc_y;
            else
                p.Y += loc_y;
            control.Location = p;
        }

        /// <summary>
        /// Last scrollbar value applied, so repeated events with the same value do nothing.
        /// </summary>
        int last_progress = 0;
        private void VScrollBar_ScrollChangeListener()
        {
            if (this.xScrollBar1.Value == last_progress || limitPanel.Height > flowLayoutPanel1.Height)
            {
                return;
            }
            last_progress = xScrollBar1.Value;
            float perHeight = flowLayoutPanel1.Height - limitPanel.Height;
            // Maps the percentage back to an offset. Example: value 50 with perHeight 67 gives
            // -33.5, which Convert.ToInt32 rounds to the even -34.
            int delta = Convert.ToInt32((last_progress / 100f) * perHeight * -1);
            this.ModifyLocation(this.flowLayoutPanel1, delta);
        }
        #endregion

        #region 创建下载中的项目
        /*  添加下载任务并启动 */
        internal bool ExistDownTask(string flieId)
        {
            // Matches rows by messageId; true on the first match, false for an empty list.
            foreach(PanItemTrans item in flowLayoutPanel1.Controls)
            {
                if(item.messageId == flieId)
                {
                    return true;
                }
            }
            return false;
        }

        internal void PushDownloadTask(PanDataInfo data)
        {
            if (flowLayoutPanel1.Controls.Count < MaxQueneCount)
            {
                // Download rows share the count used for uploads, so five running transfers of
                // either kind hold back new ones.
                bool nowDown = GetUpLoadCount() < MaxDownCount;
                Control item = CreateDownItem(data, nowDown);
                this.flowLayoutPanel1.Controls.Add(item);
                this.UpdateFlowlayoutSize();
                this.NotifyTransChanged();
            }
            else
            {
                (this.FindForm() as FrmBase).ShowTip(string.Format("队列中最多只能有{0}个文件", MaxQueneCount), true);
            }
        }

        private Control CreateDownItem(PanDataInfo data, bool nowDown = false)
        {
            PanItemTrans item = new PanItemTrans();
            // Unlike CreateItem, this does not pass Remain, PanType or AffiliateId to a download
            // row.
            item.SetItemDownData(data.id, data.fullUrl, data.name, data.size, nowDown);
            item.Margin = new Padding(0, 0, 0, 0);
            item.StateChanged = NotifyTransChanged;
            AddCrlMouseWheel(item);
            return item;
        }
        #endregion
    }
}
