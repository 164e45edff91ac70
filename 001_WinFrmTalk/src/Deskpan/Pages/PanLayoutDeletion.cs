/*
 * Shows the recycle bin of cloud-disk files for one pan type and affiliate id, and lets the user
 * restore rows or delete them permanently. HttpLoadData fetches the list into flowLayoutPanel1 as
 * PanItemDelete rows, and the row buttons, the shared context menu and ClearAllData send
 * recycleFile requests with the selected ids. SetPanType must run before any request, because
 * every request sends PanType and AffiliateId. Scrolling is manual: flowLayoutPanel1 is moved to
 * negative Y offsets inside limitPanel, and vScrollBar follows it through a 0 to 100 progress
 * value. After each successful removal UpdateFlowlayoutSize recomputes the height and clamps the
 * position, and the delete paths also call Remain.UpdateCapacity.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using WinFrmTalk.Deskpan;
using WinFrmTalk.Deskpan.Items;
using WinFrmTalk.Deskpan.Domain;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;

namespace WinFrmTalk.Deskpan.Pages
{
    public partial class PanLayoutDeletion : UserControl
    {
        /// <summary>
        /// Scroll bar value last turned into a list offset, so the listener can ignore callbacks
        /// that report the same value again.
        /// </summary>
        private int last_progress = 0;
        /// <summary>
        /// Sent as the isTeam parameter and passed to IsManager; the value 11 turns on the room
        /// role check in CheckRoomRole.
        /// </summary>
        public int PanType { get; private set; }
        public string AffiliateId { get; private set; }
        /// <summary>
        /// Not assigned in this class, but every delete path that succeeds calls UpdateCapacity on
        /// it, so the owner must set it before a delete can finish.
        /// </summary>
        public WinFrmTalk.Deskpan.Items.IGetRemain Remain { get; internal set; }

        /// <summary>
        /// Runs only when multi-language support is on, and each lookup passes the designer text as
        /// its fallback value.
        /// </summary>
        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;
            this.label10.Text = LanguageXmlUtils.GetValue("frmMyColleagueEidt_name", label10.Text);
            this.btnRestore.Text = LanguageXmlUtils.GetValue("restore", btnRestore.Text);
            this.btnDeletion.Text = LanguageXmlUtils.GetValue("fully_delete", btnDeletion.Text);
            this.label1.Text = LanguageXmlUtils.GetValue("delete_time", label1.Text);
            this.label2.Text = LanguageXmlUtils.GetValue("file_size", label2.Text);
        }
        public PanLayoutDeletion()
        {
            InitializeComponent();

            LoadLanguageText();

            // Wheel events go to the control under the cursor, so the flow panel gets the handler
            // here and each row gets the same handler in CreateItem.
            flowLayoutPanel1.MouseWheel += new MouseEventHandler(View_MouseWheel);
        }

        public void HttpLoadData()
        {
            // Clears the old rows and resets the select-all state before the request, so nothing
            // from an earlier load survives.
            flowLayoutPanel1.Controls.Clear();
            this.Selected = false;
            this.btnSelected.Image = Properties.Resources.ic_RdunCheck;
            delLayout.Visible = false;

            // Requests only page 0 with a size of 100, so a single call shows at most the first
            // 100 recycled files.
            HttpUtils.Instance.Get()
                .Url($"{Applicate.URLDATA.data.apiUrl}sysApp/cloudDisk/recycleFile/list")
                .AddParams("isTeam", Convert.ToString(this.PanType))
                .AddParams("affiliateId", this.AffiliateId)
                .AddParams("page", "0").AddParams("size", "100")
                .Build(false)
                .ExecuteJson<List<PanDataInfo>>((success, dataList) =>
                {
                    // A failed request or an empty list adds no rows. UpdateFlowlayoutSize still
                    // runs below, and with zero rows it shows the empty placeholder.
                    if (success && !UIUtils.IsNull<PanDataInfo>(dataList))
                    {
                        foreach (var data in dataList)
                        {
                            Control control = CreateItem(data);
                            flowLayoutPanel1.Controls.Add(control);
                        }                        
                    }
                    UpdateFlowlayoutSize();
                });
        }
        /// <summary>
        /// Counts 50 pixels per row. For example, 12 rows give a height of 600, which is more than
        /// the designer height of 517 for limitPanel, so the scroll bar becomes visible.
        /// </summary>
        private void UpdateFlowlayoutSize()
        {
            //设置 高度，进度条
            flowLayoutPanel1.Height = flowLayoutPanel1.Controls.Count * 50;

            vScrollBar.Visible = flowLayoutPanel1.Height > limitPanel.Height;

            // A height of 0 means there are no rows, so the empty image is shown inside
            // limitPanel.
            if (flowLayoutPanel1.Height == 0)
            {
                UseEmptyText.ShowEmpty(limitPanel, Properties.Resources.ic_desk_empty, "", -40);
            }
            else
            {
                UseEmptyText.RemoveEmpty(limitPanel);
                //内容 高度 小于 显示区域
                if (limitPanel.Height > flowLayoutPanel1.Height)
                {
                    // All content fits in the view, so the list is pinned back to the top.
                    ModifyLocation(flowLayoutPanel1, 0);
                }
                //内容 区域下方有空白的情况,移除了部分内容
                else if (flowLayoutPanel1.Location.Y < limitPanel.Height - flowLayoutPanel1.Height)
                {                                        
                    // Moves the list down so its bottom lines up with the view bottom. Example:
                    // with 12 rows scrolled fully to Y = -83, removing one row gives a height of
                    // 550, and -83 < 517 - 550 = -33, so Y becomes -33.
                    int dif = limitPanel.Height - this.flowLayoutPanel1.Height;
                    ModifyLocation(flowLayoutPanel1, dif);
                }
            }
        }



        /// <summary>
        /// Must be called before HttpLoadData or any action, because every request and
        /// CheckRoomRole read these two values.
        /// </summary>
        internal void SetPanType(int type, string affiliateId)
        {
            this.PanType = type;
            this.AffiliateId = affiliateId;
        }

        private Control CreateItem(PanDataInfo data)
        {
            PanItemDelete itemControl = new PanItemDelete();
            // The row's Name is the file id, so later code can find the row with RemoveByKey after
            // a bulk delete or restore.
            itemControl.Name = data.id;
            itemControl.BindData(data);
            itemControl.Margin = new Padding(0);
            itemControl.SelectChanged += ItemSelectChanged;
            // All rows share one menu, and the menu handlers find the clicked row through the
            // menu's SourceControl.
            itemControl.ContextMenuStrip = this.cmsItemMenu;
            AddCrlMouseWheel(itemControl);
            return itemControl;
        }

        private void ItemSelectChanged(object sender, EventArgs e)
        {
            // Counts the selected rows again on every change. If every row is selected, Selected
            // becomes true. If none is, it becomes false. A partial selection leaves Selected as
            // it was.
            int count = 0;
            foreach (PanItemDelete item in flowLayoutPanel1.Controls)
            {
                if (item.Selected) count++;
            }
            if (count > 0)
            {
                if( count == flowLayoutPanel1.Controls.Count)
                {
                    this.Selected = true;
                }
                delLayout.Visible = true;
                delLayout.BringToFront();
            }
            else
            {
                this.Selected = false;
                delLayout.Visible = false;
            }
            // Puts the selected count in place of the name column heading.
            label10.Text = string.Format(LanguageXmlUtils.GetValue("selected_item", "已选 {0} 项"), count);

            // The all-checked image is shown only when the count equals the number of rows.
            btnSelected.Image = count == flowLayoutPanel1.Controls.Count ? Properties.Resources.ic_pan_check1 : Properties.Resources.ic_pan_check0;
        }

        private void AddCrlMouseWheel(Control crl)
        {
            // Walks down through every child control, so the wheel scrolls the list wherever the
            // cursor sits on a row.
            crl.MouseWheel += new MouseEventHandler(View_MouseWheel);
            AddCrlMouseWheelList(crl.Controls);
        }
        private void AddCrlMouseWheelList(Control.ControlCollection controls)
        {
            if (controls == null)
                return;
            foreach (Control childCrl in controls)
            {
                AddCrlMouseWheel(childCrl);
            }
        }

        /// <summary>
        /// Example: height 600 in a 517 view gives max = 83. At Y = -60, a downward wheel (Delta
        /// &lt; 0) gives -40, and -100 &lt; -83, so yChange = 60 - 83 = -23 and the list stops at
        /// -83.
        /// </summary>
        void View_MouseWheel(object sender, MouseEventArgs e)
        {
            //当容器高度小于limitPanel的高度时表示容器中的内容未超出limitPanel显示区域，直接返回
            if (this.limitPanel.Height > flowLayoutPanel1.Height)
                return;

            //列表需要滚动的最大距离，即列表滚动到底部的距离
            int max = flowLayoutPanel1.Height - limitPanel.Height;

            //鼠标滚轮一次滑动距离 40
            int yChange = e.Delta > 0 ? 40 : -40;

            //表示滑动时的滚动条位置已经到顶部
            if (flowLayoutPanel1.Location.Y + yChange > 0)
            {
                //滑动距离到达顶部
                yChange = 0 - flowLayoutPanel1.Location.Y;
            }
            else if (flowLayoutPanel1.Location.Y + yChange < (-1 * max))
            {
                //表示滑动时的滚动条位置已经到底部
                yChange = Math.Abs(flowLayoutPanel1.Location.Y) - max;
            }

            //将列表移动到指定位置上
            ModifyLocation(flowLayoutPanel1, yChange, false);

            // Turns the offset into a percentage: at Y = -83 with max 83 the bar gets 100, and at
            // Y = 0 it gets 0.
            float progress = ((float)Math.Abs(flowLayoutPanel1.Location.Y) / max) * 100;
            vScrollBar.SetProgress((int)progress);

        }
        /// <param name="abs">绝对值为真，相对方式为假</param>
        private void ModifyLocation(Control control, int loc_y, bool abs = true)
        {
            // Point is a struct, so the copy is changed and then assigned back; changing
            // control.Location.Y directly does not compile.
            Point pt = control.Location;
            if (abs)
                pt.Y = loc_y;
            else
                pt.Y += loc_y;
            control.Location = pt;
        }

        /// <summary>
        /// Turns the bar value, taken as a percentage, into an absolute offset. Example: value 50
        /// with max 83 gives -41.5, which Convert.ToInt32 rounds to the even number -42.
        /// </summary>
        private void VScrollBar_ScrollChangeListener()
        {
            if (this.vScrollBar.Value == last_progress)
            {
                return;
            }
            // When the content fits, there is nothing to scroll. last_progress is also left
            // unchanged in that case.
            if (this.limitPanel.Height > flowLayoutPanel1.Height)
                return;
            //列表需要滚动的最大距离，即列表滚动到底部的距离
            last_progress = this.vScrollBar.Value;
            float max = flowLayoutPanel1.Height - limitPanel.Height;
            int yTarget = Convert.ToInt32(last_progress / 100f * max * -1);
            ModifyLocation(flowLayoutPanel1, yTarget);
        }
        /// <summary>
        /// Empties the whole bin: role check, no action on an empty list, confirmation, and then
        /// AppendSelectedId with all set, which takes every row whatever its selection.
        /// </summary>
        internal void ClearAllData()
        {
            if (this.CheckRoomRole())
            {
                return;
            }
            if (flowLayoutPanel1.Controls.Count == 0)
            {
                return;
            }
            if (new FrmConfirmPrompt()
            {
                TitleText = LanguageXmlUtils.GetValue("fully_delete", "彻底删除"),
                ContentText = LanguageXmlUtils.GetValue("are_you_sure_delete_file_all", "将会删除所有文件且不可恢复，确认要清空吗?")
            }.ShowDialog(this) == DialogResult.OK)
            {
                string ids = "";
                // The tip text goes into the prompt that lists files the user may not manage. If
                // the user cancels that prompt, nothing is sent.
                if (!AppendSelectedId("删除", out ids, true)) return;                

                HttpUtils.Instance.Get()
                    .Url($"{Applicate.URLDATA.data.apiUrl}sysApp/cloudDisk/recycleFile/delete")
                    .AddParams("fileIds", ids)
                    .AddParams("isTeam", Convert.ToString(this.PanType))
                    .AddParams("affiliateId", this.AffiliateId)
                    .Build(false)
                    .Execute((success, dataList) =>
                    {
                        if (success)
                        {
                            // Finds rows by the Name key set in CreateItem.
                            foreach (string fileid in ids.Split(','))
                            {
                                this.flowLayoutPanel1.Controls.RemoveByKey(fileid);
                            }
                            UpdateFlowlayoutSize();

                            this.Remain.UpdateCapacity();
                        }
                    });
            }
        }
        /// <summary>
        /// True while the header checkbox is in its all-selected state.
        /// </summary>
        public bool Selected { get; set; }
        private void btnSelected_Click(object sender, EventArgs e)
        {
            if (this.flowLayoutPanel1.Controls.Count == 0)
            {
                (this.FindForm() as FrmBase).ShowTip(LanguageXmlUtils.GetValue("no_files_can_be_selected", "没有可以选中的文件"));
                return;
            }
            if (Selected)
            {
                Selected = false;
                btnSelected.Image = Properties.Resources.ic_RdunCheck;
                delLayout.Visible = false;
            }
            else
            {
                Selected = true;
                btnSelected.Image = Properties.Resources.ic_RdCheck;
                delLayout.Visible = true;
                delLayout.BringToFront();
            }
            // Sets every row's selection to match the header checkbox after the header state has
            // been updated.
            ChangeItemSelect(Selected);
        }
        private void ChangeItemSelect(bool select)
        {
            int count = 0;
            foreach (PanItemDelete item in flowLayoutPanel1.Controls)
            {
                item.Selected = select;
                if (item.Selected) count++;
            }
            // Counts after setting, so this is either the full row count or 0.
            label10.Text = string.Format(LanguageXmlUtils.GetValue("selected_item", "已选 {0} 项"), count);
        }

        /// <summary>
        /// Order: role check, then collecting ids (which may ask about files the user may not
        /// manage), then the final confirmation, then the request.
        /// </summary>
        private void btnDeletion_Click(object sender, EventArgs e)
        {
            if(this.CheckRoomRole())
            {
                return;
            }
            string ids = "";
            if (!AppendSelectedId("删除", out ids)) return;

            if (new FrmConfirmPrompt()
                {
                    TitleText = LanguageXmlUtils.GetValue("fully_delete", "彻底删除"),
                    ContentText = LanguageXmlUtils.GetValue("are_you_sure_delete_file", "删除后文件将不可恢复，确认要删除吗?") }.ShowDialog(this) != DialogResult.OK)
            { return; }

            HttpUtils.Instance.Get()
                .Url($"{Applicate.URLDATA.data.apiUrl}sysApp/cloudDisk/recycleFile/delete")
                .AddParams("fileIds", ids)
                .AddParams("isTeam", Convert.ToString(this.PanType))
                .AddParams("affiliateId", this.AffiliateId)
                .Build(false)
                .Execute((success, dataList) =>
                {
                    if (success)
                    {
                        foreach (string fileid in ids.Split(','))
                        {
                            this.flowLayoutPanel1.Controls.RemoveByKey(fileid);
                        }
                        UpdateFlowlayoutSize();
                        this.Remain.UpdateCapacity();   

                        // After removal, the header checkbox and the action bar are reset.
                        Selected = false;
                        btnSelected.Image = Properties.Resources.ic_RdunCheck;
                        delLayout.Visible = false;


                        
                    }
                });
                    
               
        }

        /// <summary>
        /// Restores the selected rows without a confirmation. The rows leave the list, but
        /// UpdateCapacity is not called.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            if (this.CheckRoomRole())
            {
                return;
            }
            string ids = "";
            if (!AppendSelectedId("还原", out ids)) return;

            HttpUtils.Instance.Get()
                .Url($"{Applicate.URLDATA.data.apiUrl}sysApp/cloudDisk/recycleFile/recover")
                .AddParams("fileIds", ids)
                .AddParams("isTeam", Convert.ToString(this.PanType))
                .AddParams("affiliateId", this.AffiliateId)
                .Build(false)
                .Execute((success, dataList) =>
                {
                    if (success)
                    {
                        foreach (string fileid in ids.Split(','))
                        {
                            this.flowLayoutPanel1.Controls.RemoveByKey(fileid);
                        }
                        UpdateFlowlayoutSize();

                        Selected = false;
                        btnSelected.Image = Properties.Resources.ic_RdunCheck;
                        delLayout.Visible = false;

                        
                    }
                });
        }
        /// <summary>
        /// Builds a comma-joined id list of the rows the user may manage. Example: rows a and b are
        /// manageable and x is not, so the user is asked about x; on OK, ids is "a,b". Returns
        /// false if nothing is selected or the user cancels.
        /// </summary>
        private bool AppendSelectedId(string tip, out string ids, bool all = false)
        {
            //获取群成员权限
            var memberRole = RoomMemberDao.Instance.GetMemberRole(this.AffiliateId, Applicate.MyAccount.userId);

            // selectedNum counts the rows considered, and hasRoleNum counts those that pass
            // IsManager.
            int selectedNum = 0, hasRoleNum = 0;
            //有权限的
            StringBuilder selectedIds = new StringBuilder();
            //没 权限的
            StringBuilder selectedNames = new StringBuilder();

            foreach (PanItemDelete item in flowLayoutPanel1.Controls)
            {
                if (item.Selected || all)
                {
                    selectedNum++;

                    // Permission is decided per file from PanType and the user's role in the group
                    // given by AffiliateId.
                    if (item.itemData.IsManager(this.PanType, memberRole))
                    {
                        hasRoleNum++;                        
                        selectedIds.Append(item.itemData.id);
                        selectedIds.Append(",");
                    }
                    else
                    {
                        selectedNames.Append(item.itemData.name);
                        selectedNames.Append(",");
                    }
                }
            }
            if (selectedNum == 0)
            {
                (this.FindForm() as FrmBase).ShowTip(LanguageXmlUtils.GetValue("no_file_selected", "没有选中任何文件"));
                ids = "";
                return false;
            }
            else if (selectedNum > hasRoleNum)
            {
                //移除最后一个逗号
                selectedNames.Remove(selectedNames.Length - 1, 1);
                FrmConfirmPrompt frm = new FrmConfirmPrompt();
                // The same message fills both the title and the body, with the names, the count
                // without permission and the action text.
                frm.TitleText = frm.ContentText = string.Format("{0} 以上{1}个文件无权{2}, 点击确定可继续{2}选中的其他文件", selectedNames.ToString(), selectedNum - hasRoleNum, tip);
                if (frm.ShowDialog(this) != DialogResult.OK)
                {
                    ids = "";
                    return false;
                }
            }
            //移除最后一个逗号
            if (selectedIds.Length > 0) selectedIds.Remove(selectedIds.Length - 1, 1);
            // This can be an empty string if the user confirmed and none of the files were
            // manageable.
            ids = selectedIds.ToString();
            return true;
        }

        private void menuItem_Detail_Click(object sender, EventArgs e)
        {
            // The row comes from the shared menu's SourceControl, which is the row that was
            // right-clicked.
            ContextMenuStrip owner = (sender as ToolStripMenuItem).Owner as ContextMenuStrip;
            PanItemDelete item = owner.SourceControl as PanItemDelete;

            PanLayoutDetails pane = new PanLayoutDetails();
            pane.SetContentData(item.itemData, true);
            // The details pane's restore button reuses the recover handler, which tells the pane
            // apart by the type of its sender.
            pane.RestoreClick += menuItem_Recover_Click;

            Point pointToScreen = this.PointToScreen(this.vScrollBar.Location);
            // Aligns the pane's right edge with the scroll bar's right edge and its top 47 pixels
            // above this control's top, which cancels the bar's own Y of 47.
            pointToScreen = new Point(pointToScreen.X - pane.Width + this.vScrollBar.Width, pointToScreen.Y - this.vScrollBar.Location.Y - 47);
            pane.Location = pointToScreen;
            pane.Height = this.Height + 44;
            pane.Show();
        }
        private void menuItem_Recover_Click(object sender, EventArgs e)
        {
            if (this.CheckRoomRole())
            {
                return;
            }
            string fileId = "";
            // When the pane raises the event, it carries the file id in AccessibleName. Otherwise
            // the id comes from the right-clicked row.
            PanLayoutDetails pane = sender as PanLayoutDetails;
            if (pane != null)
            {
                fileId = pane.AccessibleName;
            }
            else
            {
                ContextMenuStrip owner = (sender as ToolStripMenuItem).Owner as ContextMenuStrip;
                PanItemDelete item = owner.SourceControl as PanItemDelete;
                fileId = item.Id;
            }
            HttpUtils.Instance.Get()
                                    .Url($"{Applicate.URLDATA.data.apiUrl}sysApp/cloudDisk/recycleFile/recover")
                                    .AddParams("fileIds", fileId)
                                    .AddParams("isTeam", Convert.ToString(this.PanType))
                                    .AddParams("affiliateId", this.AffiliateId)
                                    .Build(false)
                                    .Execute((success, dataList) =>
                                    {
                                        if (success)
                                        {
                                            foreach (PanItemDelete item in this.flowLayoutPanel1.Controls)
                                            {
                                                // Looks the row up by its id instead of holding a
                                                // reference, because the sender may be the details
                                                // pane. It stops after the first match.
                                                if (item.itemData.id == fileId)
                                                {
                                                    this.flowLayoutPanel1.Controls.Remove(item);
                                                    break;
                                                }
                                            }
                                            UpdateFlowlayoutSize();
                                        }
                                    });
        }



        /// <summary>
        /// Deletes the single right-clicked row after a confirmation. Unlike btnDeletion_Click, it
        /// leaves the header selection state as it is.
        /// </summary>
        private void menuItem_Delete_Click(object sender, EventArgs e)
        {
            if(this.CheckRoomRole())
            {
                return;
            }

            if (new FrmConfirmPrompt()
            {
                TitleText = LanguageXmlUtils.GetValue("fully_delete", "彻底删除"),
                ContentText = LanguageXmlUtils.GetValue("are_you_sure_delete_file", "删除后文件将不可恢复，确认要删除吗?")
            }.ShowDialog(this) != DialogResult.OK)
            { return; }

            ContextMenuStrip owner = (sender as ToolStripMenuItem).Owner as ContextMenuStrip;
            // The row is captured before the request, and the callback removes that same control.
            PanItemDelete item = owner.SourceControl as PanItemDelete;

            HttpUtils.Instance.Get()
                .Url($"{Applicate.URLDATA.data.apiUrl}sysApp/cloudDisk/recycleFile/delete")
                .AddParams("fileIds", item.Id)
                .AddParams("isTeam", Convert.ToString(this.PanType))
                .AddParams("affiliateId", this.AffiliateId)
                .Build(false)
                .Execute((success, dataList) =>
                {
                    if (success)
                    {
                        this.flowLayoutPanel1.Controls.Remove(item);
                        UpdateFlowlayoutSize();
                        this.Remain.UpdateCapacity();
                    }
                });
        }

        //检查群成员
        public bool CheckRoomRole()
        {
            //群聊中的群共享需要检查群成员
            if (PanType == 11)
            {
                //获取群成员权限
                var memberRole = RoomMemberDao.Instance.GetMemberRole(this.AffiliateId, Applicate.MyAccount.userId);
                //普通群成员只有下载权限
                if (memberRole != 1 && memberRole != 2)
                {
                    (this.FindForm() as FrmBase).ShowTip("没有权限操作");
                    // True means stop: every caller returns at once, so no request is sent for
                    // ordinary members of a group share.
                    return true;
                }
            }
            // Pan types other than 11 are never blocked here. Per-file permission is checked
            // separately in AppendSelectedId.
            return false;
        }
    }
}
