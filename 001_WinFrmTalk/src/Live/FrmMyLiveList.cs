/*
 * Lists the signed-in user's live rooms and lets the user create a new room or delete an existing
 * one. On load it requests one page of up to 50 records for the account's user id. If LiveRoomId
 * is set, it stamps each record with it, then appends the records to the adapter. The first page
 * binds the adapter to the list view, and later pages insert only the new rows. Right-clicking a
 * row stores it in selectionItem through the adapter's handler. The shared menu's delete entry
 * then posts that room id and removes the matching row from both the view and the adapter.
 */
using BaseControls;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;

namespace WinFrmTalk.Live {
    public class FrmMyLiveList : FrmSuspension {
        /// <summary>
        /// Sent as the page number and advanced only after a page has been parsed and shown; 0
        /// means the adapter is not yet bound to the list view.
        /// </summary>
        int pageIndex = 0;
        MyLiveListAdapter lhAdapter;
        public string LiveRoomId { get; set; }
        /// <summary>
        /// Written by the adapter's right-button handler on each row and read by the delete entry;
        /// it keeps the last right-clicked row.
        /// </summary>
        public MyLiveItem selectionItem = null;

        private IContainer components = null;
        private TestListView.SuperListView lvMyLives;
        private Label lblTitle;
        private ButtonEx btnCreate;
        private Label lblSplite;
        private ContextMenuStrip cmsLiveItem;
        private ToolStripMenuItem tsmiDelete;

        public FrmMyLiveList(){
            InitializeComponent();
            IsClose = true;
            Is_DropShadow = false;
            Radius = 0;
            // The adapter keeps this form so it can attach the context menu and record the
            // selection on each row it creates.
            lhAdapter = new MyLiveListAdapter(this);
           
        }

        /// <summary>
        /// Called by the adapter for every row, so all rows share one menu instance.
        /// </summary>
        public void BindCmsToItem(MyLiveItem item) {
            item.ContextMenuStrip = cmsLiveItem;
        }

        private void FrmMyLiveHistory_Load(object sender, EventArgs e) {
            HttpUtils.Instance.Get()
            .Url(Applicate.URLDATA.data.apiUrl + "liveRoom/myLiveRoomList")
            .AddParams("access_token", Applicate.Access_Token)
            .AddParams("roomId", Applicate.MyAccount.userId)
            .AddParams("pageIndex", pageIndex.ToString())
            .AddParams("pageSize", "50")
            .NoErrorTip()
            .Build(false)
            .Execute((success, result) => {
                if (success && result != null) {
                    try {
                        List<LiveHistory> dataList = JsonConvert.DeserializeObject<List<LiveHistory>>(result["data"].ToString());
                        // A set LiveRoomId overrides whatever liveRoomId the server sent for every
                        // record on the page.
                        if (!string.IsNullOrEmpty(LiveRoomId)) {
                            foreach (var l in dataList) {
                                l.liveRoomId = LiveRoomId;
                            }
                        }
                        lhAdapter.AddRangeData(dataList);
                        
                        // Example: with 50 rows already held and 20 arriving, data.Count is 70
                        // after AddRangeData, so insertion starts at 70 - 20 = 50; AddRangeData
                        // must run first for this arithmetic to hold.
                        if (pageIndex == 0) {
                            lvMyLives.SetAdapter(lhAdapter);
                        }
                        else {
                            lvMyLives.InsertRange(lhAdapter.data.Count - dataList.Count);
                        }
                        pageIndex++;
                    } catch (Exception) {
                    }
                }                
            });
        }

        private void btnCreate_MouseClick(object sender, MouseEventArgs e) {
            FrmCreateLive flc = new FrmCreateLive();
            flc.LiveRoomId = LiveRoomId;
            var rect = Screen.GetBounds(Applicate.GetWindow<FrmMain>());
            // Centres the window using the width and height of the screen holding the main window,
            // e.g. 1920 wide and a 400-wide form gives x = 760.
            flc.Location = new Point((rect.Width - flc.Width) / 2, (rect.Height - flc.Height) / 2);
            flc.StartPosition = FormStartPosition.Manual;
            flc.Show();
        }

        private void tsmiDelete_Click(object sender, EventArgs e) {
            if (selectionItem != null) {
                string roomId = selectionItem.roomId;
                // A row without a room id sends no request.
                if (string.IsNullOrEmpty(roomId)) {
                    return;
                }
                HttpUtils.Instance.Post()
                .Url(Applicate.URLDATA.data.apiUrl + "liveRoom/delete")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("roomId", roomId)
                .Build(false)
                .Execute((success,result) => {
                    if (success) {
                        // The index is looked up when the response arrives rather than taken from
                        // the click; -1 means the room is no longer held, and then nothing is
                        // removed and no tip shows.
                        int removeIndex=lhAdapter.GetIndexByRoomId(roomId);
                        if(removeIndex > -1) {
                            // The view row and the adapter entry are removed at the same index so
                            // the two stay aligned.
                            lvMyLives.RemoveItem(removeIndex);
                            lhAdapter.RemoveData(removeIndex);
                            HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("deletion_succeeded", "删除成功"),true);
                        }
                    } else {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("delete_failed", "删除失败"), true);
                    }
                });
            }            
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.lvMyLives = new TestListView.SuperListView();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnCreate = new BaseControls.ButtonEx();
            this.lblSplite = new System.Windows.Forms.Label();
            this.cmsLiveItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsLiveItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvMyLives
            // 
            this.lvMyLives.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lvMyLives.Location = new System.Drawing.Point(0, 45);
            this.lvMyLives.Name = "lvHistory";
            this.lvMyLives.NoMouseMove = false;
            this.lvMyLives.ScrollBarWidth = 10;
            this.lvMyLives.Size = new System.Drawing.Size(297, 488);
            this.lvMyLives.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.Location = new System.Drawing.Point(20, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(65, 20);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "我的直播";
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCreate.EnterColor = System.Drawing.Color.Empty;
            this.btnCreate.FillColor = System.Drawing.Color.FromArgb(237, 251, 234);
            this.btnCreate.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCreate.ForeColor = System.Drawing.Color.FromArgb(49, 201, 49);
            this.btnCreate.FrameColor = System.Drawing.Color.FromArgb(237, 251, 234);
            this.btnCreate.Location = new System.Drawing.Point(100, 551);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.btnCreate.Raduis = 2;
            this.btnCreate.Size = new System.Drawing.Size(96, 25);
            this.btnCreate.TabIndex = 2;
            this.btnCreate.Text = "+ 创建直播";
            this.btnCreate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnCreate_MouseClick);
            // 
            // lblSplite
            // 
            this.lblSplite.BackColor = System.Drawing.Color.Gainsboro;
            this.lblSplite.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSplite.Location = new System.Drawing.Point(0, 0);
            this.lblSplite.Name = "lblSplite";
            this.lblSplite.Size = new System.Drawing.Size(1, 596);
            this.lblSplite.TabIndex = 3;
            // 
            // cmsLiveItem
            // 
            this.cmsLiveItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDelete});
            this.cmsLiveItem.Name = "cmsLiveItem";
            this.cmsLiveItem.Size = new System.Drawing.Size(181, 48);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(180, 22);
            this.tsmiDelete.Text = "删除";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // FrmMyLiveList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(297, 596);
            this.Controls.Add(this.lblSplite);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lvMyLives);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmMyLiveList";
            this.ShowInTaskbar = false;
            this.Text = "直播历史";
            this.Load += new System.EventHandler(this.FrmMyLiveHistory_Load);
            this.cmsLiveItem.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
