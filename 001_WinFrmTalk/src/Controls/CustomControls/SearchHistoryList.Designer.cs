namespace WinFrmTalk.Controls.CustomControls
{
    partial class SearchHistoryList
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ClearHistory = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.xListView1 = new TestListView.XListView();
            this.pnlList = new Fendeza.views.DataBubbleControl();
            this.ClearHistory.SuspendLayout();
            this.SuspendLayout();
            // 
            // ClearHistory
            // 
            this.ClearHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ClearHistory.Controls.Add(this.lblLine);
            this.ClearHistory.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ClearHistory.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ClearHistory.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(168)))), ((int)(((byte)(168)))));
            this.ClearHistory.Location = new System.Drawing.Point(1, 318);
            this.ClearHistory.Name = "ClearHistory";
            this.ClearHistory.Size = new System.Drawing.Size(200, 41);
            this.ClearHistory.TabIndex = 1;
            this.ClearHistory.Text = "清空搜索历史";
            this.ClearHistory.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ClearHistory.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ClearHistory_MouseClick);
            // 
            // lblLine
            // 
            this.lblLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.lblLine.Location = new System.Drawing.Point(8, 0);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(184, 1);
            this.lblLine.TabIndex = 2;
            // 
            // xListView1
            // 
            this.xListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.xListView1.BackColor = System.Drawing.Color.White;
            this.xListView1.Location = new System.Drawing.Point(1, 12);
            this.xListView1.Margin = new System.Windows.Forms.Padding(0);
            this.xListView1.Name = "xListView1";
            this.xListView1.ScrollBarWidth = 0;
            this.xListView1.Size = new System.Drawing.Size(200, 305);
            this.xListView1.TabIndex = 0;
            // 
            // pnlList
            // 
            this.pnlList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlList.FillColor = System.Drawing.Color.White;
            this.pnlList.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.pnlList.Location = new System.Drawing.Point(0, 0);
            this.pnlList.Name = "pnlList";
            this.pnlList.Radius = 2;
            this.pnlList.Size = new System.Drawing.Size(203, 362);
            this.pnlList.TabIndex = 2;
            // 
            // SearchHistoryList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.ClearHistory);
            this.Controls.Add(this.xListView1);
            this.Controls.Add(this.pnlList);
            this.Name = "SearchHistoryList";
            this.Size = new System.Drawing.Size(203, 362);
            this.ClearHistory.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private TestListView.XListView xListView1;
        private System.Windows.Forms.Label ClearHistory;
        private System.Windows.Forms.Label lblLine;
        private Fendeza.views.DataBubbleControl pnlList;
        private WinFrmTalk.View.list.SearchHistoryAdapter mAdapter;
        public System.Windows.Forms.Control TargetControl
        {
            set
            {
                this.Visible = false;
                this.Width = value.Width;
                this.Location = new System.Drawing.Point(value.Location.X, value.Location.Y + value.Height + 6);
                mAdapter = new View.list.SearchHistoryAdapter();
                // rows as wide as the list inside (not the box), so their × shows
                mAdapter.ItemWidth = this.xListView1.Width;
                mAdapter.OnRemove = Search_OnRemove;
            }
        }

        public System.EventHandler OnRemove { get; set; }
        public System.EventHandler OnSelected
        {
            get { return mAdapter.OnSelected; }
            set { mAdapter.OnSelected = value; }
        }
        public string from_tag;
        public void SetData(System.Collections.Generic.List<WinFrmTalk.Model.SearchRecent> list, string from)
        {
            from_tag = from;
            mAdapter.BindData(list);
            xListView1.SetAdapter(mAdapter, true);
            ChangeHeight();
        }

        private void Search_OnRemove(object sender, System.EventArgs e)
        {
            Model.SearchRecent search = sender as Model.SearchRecent;
            int index = mAdapter.GetIndexById(search.SearchId);
            this.xListView1.RemoveItem(index);
            this.mAdapter.RemoveData(index);
            Model.dao.SearchRecentDao.Instance.DeleteData(search.SearchId, Applicate.MyAccount.userId);
            if (mAdapter.GetItemCount() == 5)
            {
                mAdapter.BindData(Model.dao.SearchRecentDao.Instance.GetSearchRecent(from_tag));
                xListView1.SetAdapter(mAdapter, true);
            }
            OnRemove?.Invoke(sender, e);
            if (mAdapter.GetItemCount() == 0)
            {
                this.Visible = false;
            }
            else if (mAdapter.GetItemCount() < 6)
            {
                ChangeHeight();
            }

        }

        public void InsertItem(string content)
        {
            if (mAdapter.IsContains(content) || Applicate.MyAccount.PrivatChatPwd == content)
            {
                return;
            }
            Model.SearchRecent search = new Model.SearchRecent()
            {
                SearchId = TimeUtils.CurrentIntTime(),
                UserId = Applicate.MyAccount.userId + from_tag,
                Content = content,
            };
            mAdapter.InsertData(0, search);
            xListView1.InsertItem(0, true);
            if (mAdapter.GetItemCount() <= 6)
            {
                ChangeHeight();
            }
        }

        private void ChangeHeight()
        {
            this.xListView1.panel1.Height = this.xListView1.GetListHeight();
            // the list (anchored top and bottom) gets its rows' height, whatever the font scaling made of the margins
            this.Height += this.xListView1.GetListHeight() - this.xListView1.Height;
        }

        private void ClearHistory_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.xListView1.ClearList();
            this.mAdapter.RemoveAllData();
            Model.dao.SearchRecentDao.Instance.DeleteAllData(from_tag);
            this.Visible = false;
        }
    }
}
