/*
 * Shows cloud-disk search results in a borderless popup list and lets the user download, forward,
 * rename, delete, or open details or permissions for each entry. SetListData puts the result list
 * into a PanSearchAdapter, and the list view builds one PanItemSearch row per entry through that
 * adapter. Pressing the mouse on a row stores it in MouseItem, and every context-menu handler
 * reads the row from there. Delete and rename send an HTTP request, then remove or update the row
 * in both the list view and the adapter at the same index, and finally ask Remain to reload the
 * file list.
 */
using CCWin.SkinControl;
using System;
using System.Collections.Generic;
using WinFrmTalk.Deskpan.Domain;
using WinFrmTalk.Deskpan.Items;
using WinFrmTalk.Model;

namespace WinFrmTalk.Deskpan.Pages
{
    public class PanSearchResult:FrmBase
    {
        /// <summary>
        /// Counts how many times the window has lost focus; the sixth deactivation closes it.
        /// </summary>
        private int deactiveCount = 0;
        PanSearchAdapter madapter;
        public PanSearchResult()
        {
            this.InitializeComponent();
            this.Radius = 6;
            this.ControlBox = false;
            this.PushStack = false;//不显示主窗体入栈参数设置
            // Deactivation does not close the popup at once; the counter below decides when it
            // closes.
            this.Deactivate += PanLayoutDetails_Deactivate;
        }

        private void PanLayoutDetails_Deactivate(object sender,EventArgs e)
        {
            Console.WriteLine("PanLayoutDetails_Deactivate" + deactiveCount);
            // Post-increment compares the old value, so the counts 0 to 4 keep the window open and
            // the count 5, on the sixth event, closes it.
            if (deactiveCount++ >= 5)
            {
                this.Close();
            }
        }

        public int PanType { get; internal set; }
        public string AffiliateId { get; internal set; }
        public IGetRemain Remain { get; internal set; }
        public string SearchText { get; internal set; }
        /// <summary>
        /// Call this after setting the search context. Each call builds a new adapter, and the
        /// handlers are attached before SetAdapter so that every row control the adapter creates
        /// gets them.
        /// </summary>
        internal void SetListData(IGetRemain remain,List<PanDataInfo> dataList, int type,string affiliateId)
        {
            AffiliateId = affiliateId;
            PanType = type;
            Remain = remain;
            madapter = new PanSearchAdapter();
            madapter.ItemClick = Item_MouseClick;
            madapter.Mouse_Down = Item_MouseDown;
            madapter.SetListData(dataList);
            this.superListView1.SetAdapter(madapter);
        }

        private void menuItem_Forward_Click(object sender, EventArgs e)
        {
            PanItemSearch item = this.MouseItem;
            ItemForwardClick(item.itemData);
        }

        /// <summary>
        /// The "下载" menu item is wired to this handler, so it downloads the selected row.
        /// </summary>
        private void menuItem_Detail_Click(object sender, EventArgs e)
        {
            MouseItem.Download();
        }

        private void menuItem_Rename_Click(object sender, EventArgs e)
        {
            PanItemSearch item = this.MouseItem;
            ItemRenameClick(item.itemData);
        }

        private void menuItem_Delete_Click(object sender, EventArgs e)
        {
            PanItemSearch item = this.MouseItem;
            ItemDeleteClick(item.itemData);
        }

        private void btnDetail_MouseClick(object sender, EventArgs e)
        {
            PanItemSearch item = this.MouseItem;
            Messenger.Default.Send(item.itemData,"pan_file_detail");
        }

        private void btnLimit_MouseClick(object sender, EventArgs e)
        {
            PanItemSearch item = this.MouseItem;
            Messenger.Default.Send(item.itemData,"pan_file_limit");
        }

        /// <summary>
        /// Category 2 entries are downloaded directly. Any other category is published on the
        /// messenger as "pan_file_detail".
        /// </summary>
        private void Item_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            PanItemSearch item = sender as PanItemSearch;
            if (item.itemData.category == 2)
            {
                item.Download();
            }
            else
            {
                Messenger.Default.Send(item.itemData,"pan_file_detail");
            }
        }
        /// <summary>
        /// Records the pressed row for the menu handlers; menu clicks rely on a mouse-down having
        /// happened first.
        /// </summary>
        private void Item_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            PanItemSearch item = sender as PanItemSearch;
            this.MouseItem = item;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                //对于文件，禁用权限管理，详细信息。
                if (item.itemData.category ==2)
                {
                    this.menuItem_Limit.Visible=false;
                    this.menuItem_Detail.Visible=false;
                }
                else
                {
                    this.menuItem_Limit.Visible=true;
                    this.menuItem_Detail.Visible=true;
                }
                // The menu opens at the screen cursor position, because Cursor.Position is in
                // screen coordinates.
                this.cmsItemMenu.Show(System.Windows.Forms.Cursor.Position);
            }
        }

        /// <summary>
        /// The delete runs only if the user confirms the dialog. PanType is sent as isTeam together
        /// with AffiliateId to scope the request.
        /// </summary>
        private void ItemDeleteClick(PanDataInfo obj)
        {
            FrmConfirmPrompt alert = new FrmConfirmPrompt();
            alert.TitleText = "删除";
            alert.ContentText = "文件移入回收站，保留30天后将自动彻底删除，文件所有内容和操作记录都会被删除" ;

            if(alert.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/file/delete")
                    .AddParams("fileIds",obj.id)
                    .AddParams("isTeam","" + this.PanType)
                    .AddParams("affiliateId" ,this .AffiliateId)
                    .Build(false).Execute((bool success, Dictionary<string, object> dataList) =>
                      {
                          // On failure nothing changes locally. On success the row is located by
                          // id again, because its index may have shifted since the dialog opened.
                          if (success)
                          {
                              //remove item from listview
                              int id = madapter.FindDataById(obj.id);
                              // FindDataById returns -1 when the id is gone, and then only the
                              // outer list is refreshed.
                              if (id > -1)
                              {
                                  this.superListView1.RemoveItem(id);
                                  this.madapter.RemoveData(id);
                              }
                              this.Remain?.UpdateFileList();
                          }

                      });
            }
        }

        /// <summary>
        /// The prompt starts with the current name and returns the edited text through ContentText.
        /// </summary>
        private void ItemRenameClick(PanDataInfo obj)
        {
            FrmRenamePrompt rename = new FrmRenamePrompt();
            rename.TitleText = "重命名";
            rename.ContentText = obj.name;

            if (rename.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                string newName = rename.ContentText;
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/ren/update")
                    .AddParams("fileId",obj.id)
                    .AddParams("isTeam",""+this.PanType)
                    .AddParams("fileName",newName)
                    .AddParams("affiliateId", this.AffiliateId)
                    .Build(false).Execute((bool success, Dictionary<string, object> dataList) =>
                      {
                          if (success)
                          {
                              // A name that still contains the search text keeps its row, which is
                              // updated in place. A name that no longer matches is removed from
                              // the results, for example renaming "report.doc" to "notes.doc"
                              // while the search text is "rep".
                              if (newName.Contains(this.SearchText))
                              {
                                  int id = this.madapter.FindDataById(obj.id);
                                  if (id > -1)
                                  {
                                      // The adapter data changes first so that RefreshItem redraws
                                      // from the new name.
                                      this.madapter.UpdateName(id,newName);
                                      this.superListView1.RefreshItem(id);
                                  }
                              }
                              else
                              {
                                  //移除搜索
                                  int id =this .madapter.FindDataById(obj.id);
                                  if (id > -1)
                                  {
                                      this.superListView1.RemoveItem(id);
                                      this.madapter.RemoveData(id);
                                  }
                              }
                              // After either branch, the parent list is reloaded so it shows the
                              // new name as well.
                              this.Remain?.UpdateFileList();
                          }
                      });
            }
        }

        /// <summary>
        /// The popup closes before forwarding. The entry is sent as a File message built from its
        /// URL, name and size, and PanType is passed along to the forward call.
        /// </summary>
        private void ItemForwardClick(PanDataInfo obj)
        {
            this.Close();
            MessageObject messageObject = new MessageObject()
            {
                type = kWCMessageType.File,
                content = obj.fullUrl,
                fileName = obj.name,
                fileSize =obj.size,
            };
            MsgUtils.FowardMsgToFd(messageObject,this.PanType,false);
        }

        private void ItemDetailClick(PanDataInfo data)
        {
            
        }


        #region 组件设计器生成的代码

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanSearchResult));
            this.superListView1 = new TestListView.SuperListView();
            this.cmsItemMenu = new CCWin.SkinControl.SkinContextMenuStrip();
            this.menuItem_Limit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Down = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Forward = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Rename = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Detail = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsItemMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // superListView1
            // 
            this.superListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.superListView1.Location = new System.Drawing.Point(0, 0);
            this.superListView1.Name = "superListView1";
            this.superListView1.NoMouseMove = false;
            this.superListView1.ScrollBarWidth = 10;
            this.superListView1.Size = new System.Drawing.Size(280, 360);
            this.superListView1.TabIndex = 1;
            // 
            // cmsItemMenu
            // 
            this.cmsItemMenu.Arrow = System.Drawing.Color.Black;
            this.cmsItemMenu.Back = System.Drawing.Color.White;
            this.cmsItemMenu.BackRadius = 1;
            this.cmsItemMenu.Base = System.Drawing.Color.White;
            this.cmsItemMenu.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.cmsItemMenu.DropShadowEnabled = false;
            this.cmsItemMenu.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmsItemMenu.Fore = System.Drawing.Color.Black;
            this.cmsItemMenu.HoverFore = System.Drawing.Color.Black;
            this.cmsItemMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsItemMenu.ItemAnamorphosis = false;
            this.cmsItemMenu.ItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cmsItemMenu.ItemBorderShow = false;
            this.cmsItemMenu.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cmsItemMenu.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cmsItemMenu.ItemRadius = 1;
            this.cmsItemMenu.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.cmsItemMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Limit,
            this.menuItem_Down,
            this.menuItem_Forward,
            this.menuItem_Rename,
            this.menuItem_Delete,
            this.menuItem_Detail});
            this.cmsItemMenu.ItemSplitter = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cmsItemMenu.Name = "contentMenuStrip";
            this.cmsItemMenu.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.cmsItemMenu.Size = new System.Drawing.Size(125, 136);
            this.cmsItemMenu.SkinAllColor = true;
            this.cmsItemMenu.TitleAnamorphosis = false;
            this.cmsItemMenu.TitleColor = System.Drawing.Color.White;
            this.cmsItemMenu.TitleRadius = 4;
            this.cmsItemMenu.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // menuItem_Limit
            // 
            this.menuItem_Limit.Name = "menuItem_Limit";
            this.menuItem_Limit.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Limit.Text = "权限管理";
            this.menuItem_Limit.Click += new System.EventHandler(this.btnLimit_MouseClick);
            // 
            // menuItem_Down
            // 
            this.menuItem_Down.Name = "menuItem_Down";
            this.menuItem_Down.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Down.Text = "下载";
            this.menuItem_Down.Click += new System.EventHandler(this.menuItem_Detail_Click);
            // 
            // menuItem_Forward
            // 
            this.menuItem_Forward.Name = "menuItem_Forward";
            this.menuItem_Forward.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Forward.Text = "转发";
            this.menuItem_Forward.Click += new System.EventHandler(this.menuItem_Forward_Click);
            // 
            // menuItem_Rename
            // 
            this.menuItem_Rename.Name = "menuItem_Rename";
            this.menuItem_Rename.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Rename.Text = "重命名";
            this.menuItem_Rename.Click += new System.EventHandler(this.menuItem_Rename_Click);
            // 
            // menuItem_Delete
            // 
            this.menuItem_Delete.Name = "menuItem_Delete";
            this.menuItem_Delete.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Delete.Text = "删除";
            this.menuItem_Delete.Click += new System.EventHandler(this.menuItem_Delete_Click);
            // 
            // menuItem_Detail
            // 
            this.menuItem_Detail.Name = "menuItem_Detail";
            this.menuItem_Detail.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Detail.Text = "详细信息";
            this.menuItem_Detail.Click += new System.EventHandler(this.btnDetail_MouseClick);
            // 
            // PanSearchResult
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(280, 360);
            this.ControlBox = false;
            this.Controls.Add(this.superListView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "PanSearchResult";
            this.ShadowColor = System.Drawing.Color.DarkGray;
            this.ShadowWidth = 2;
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "";
            this.TitleNeed = false;
            this.cmsItemMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

        private TestListView.SuperListView superListView1;
        private CCWin.SkinControl.SkinContextMenuStrip cmsItemMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Forward;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Rename;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Delete;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Down;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Detail;
        /// <summary>
        /// Set on every mouse-down on a row. It stays null until the first press, and all menu
        /// handlers read it.
        /// </summary>
        private PanItemSearch MouseItem;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Limit;
    }

    /// <summary>
    /// Connects the search result list to SuperListView: it reports the item count, builds one row
    /// control per index, and keeps the data in the same order as the view.
    /// </summary>
    class PanSearchAdapter : IBaseAdapter
    {
        private List<PanDataInfo> dataList;

        public System.Windows.Forms.ContextMenuStrip menuStrip;
        /// <summary>
        /// The form assigns these handlers before SetAdapter. They are attached to each row when
        /// the row is created, so later changes do not reach rows that already exist.
        /// </summary>
        public System.Windows.Forms.MouseEventHandler ItemClick;
        public System.Windows.Forms.MouseEventHandler Mouse_Down;

        public void SetListData(List<PanDataInfo> data)
        {
            this.dataList = data;
        }

        /// <summary>
        /// A list that was never set counts as empty instead of failing.
        /// </summary>
        public override int GetItemCount()
        {
            if (dataList != null)
                return dataList.Count;
            return 0;
        }

        /// <summary>
        /// Each call creates a new row control for the entry at that index and attaches the shared
        /// menu and mouse handlers.
        /// </summary>
        public override System.Windows.Forms.Control OnCreateControl(int index)
        {
            PanDataInfo data = this.dataList[index];

            PanItemSearch item = new PanItemSearch();
            item.SetItemData(data);
            item.ContextMenuStrip = menuStrip;
            item.MouseClick += ItemClick;
            item.MouseDown += Mouse_Down;
            return item;
        }

        /// <summary>
        /// Every row has the same fixed height of 64 pixels.
        /// </summary>
        public override int OnMeasureHeight(int index)
        {
            return 64;
        }

        /// <summary>
        /// Later entries move down one index, so the view row at the same index must be removed too
        /// to keep the two aligned.
        /// </summary>
        public override void RemoveData(int index)
        {
            dataList.RemoveAt(index);
        }

        /// <summary>
        /// Linear search by id comparing strings. It returns the first match, or -1 for an empty
        /// list or no match.
        /// </summary>
        public int FindDataById(string id)
        {
            if (GetItemCount() > 0)
            {
                for (int i = 0; i < this.dataList.Count; i++)
                {
                    if (this.dataList[i].id == id)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Changes only the data; the caller refreshes the view row afterwards.
        /// </summary>
        internal void UpdateName(int index, string newName)
        {
            this.dataList[index].name = newName;
        }
    }
}
