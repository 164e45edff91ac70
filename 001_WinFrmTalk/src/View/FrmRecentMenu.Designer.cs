namespace WinFrmTalk.View
{
    partial class FrmRecentMenu
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flpMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.itemBuildGroup = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.itemAddFd = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.itemAddGroup = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.itemAccount = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.itemClearChat = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.ItemFilter = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.flpMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpMenu
            // 
            this.flpMenu.Controls.Add(this.itemBuildGroup);
            this.flpMenu.Controls.Add(this.itemAddFd);
            this.flpMenu.Controls.Add(this.itemAddGroup);
            this.flpMenu.Controls.Add(this.itemAccount);
            this.flpMenu.Controls.Add(this.itemClearChat);
            this.flpMenu.Controls.Add(this.ItemFilter);
            this.flpMenu.Location = new System.Drawing.Point(0, 0);
            this.flpMenu.Name = "flpMenu";
            this.flpMenu.Size = new System.Drawing.Size(160, 210);
            this.flpMenu.TabIndex = 0;
            // 
            // itemBuildGroup
            // 
            this.itemBuildGroup.BackColor = System.Drawing.Color.Transparent;
            this.itemBuildGroup.LblName = "发起群聊";
            this.itemBuildGroup.Location = new System.Drawing.Point(0, 0);
            this.itemBuildGroup.Margin = new System.Windows.Forms.Padding(0);
            this.itemBuildGroup.Name = "itemBuildGroup";
            this.itemBuildGroup.PicIcon = global::WinFrmTalk.Properties.Resources.m_group_chat_icon;
            this.itemBuildGroup.Size = new System.Drawing.Size(160, 35);
            this.itemBuildGroup.TabIndex = 0;
            this.itemBuildGroup.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ItemBuildGroup_MouseClick);
            // 
            // itemAddFd
            // 
            this.itemAddFd.BackColor = System.Drawing.Color.Transparent;
            this.itemAddFd.LblName = "添加好友";
            this.itemAddFd.Location = new System.Drawing.Point(0, 35);
            this.itemAddFd.Margin = new System.Windows.Forms.Padding(0);
            this.itemAddFd.Name = "itemAddFd";
            this.itemAddFd.PicIcon = global::WinFrmTalk.Properties.Resources.m_add_icon;
            this.itemAddFd.Size = new System.Drawing.Size(160, 35);
            this.itemAddFd.TabIndex = 1;
            this.itemAddFd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ItemAddFd_MouseClick);
            // 
            // itemAddGroup
            // 
            this.itemAddGroup.BackColor = System.Drawing.Color.Transparent;
            this.itemAddGroup.LblName = "添加群组";
            this.itemAddGroup.Location = new System.Drawing.Point(0, 70);
            this.itemAddGroup.Margin = new System.Windows.Forms.Padding(0);
            this.itemAddGroup.Name = "itemAddGroup";
            this.itemAddGroup.PicIcon = global::WinFrmTalk.Properties.Resources.m_add_group;
            this.itemAddGroup.Size = new System.Drawing.Size(160, 35);
            this.itemAddGroup.TabIndex = 2;
            this.itemAddGroup.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ItemAddGroup_MouseClick);
            // 
            // itemAccount
            // 
            this.itemAccount.BackColor = System.Drawing.Color.Transparent;
            this.itemAccount.LblName = "搜索公众号";
            this.itemAccount.Location = new System.Drawing.Point(0, 105);
            this.itemAccount.Margin = new System.Windows.Forms.Padding(0);
            this.itemAccount.Name = "itemAccount";
            this.itemAccount.PicIcon = global::WinFrmTalk.Properties.Resources.m_search_icon;
            this.itemAccount.Size = new System.Drawing.Size(160, 35);
            this.itemAccount.TabIndex = 3;
            this.itemAccount.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ItemAccount_MouseClick);
            // 
            // itemClearChat
            // 
            this.itemClearChat.BackColor = System.Drawing.Color.Transparent;
            this.itemClearChat.LblName = "清除聊天列表";
            this.itemClearChat.Location = new System.Drawing.Point(0, 140);
            this.itemClearChat.Margin = new System.Windows.Forms.Padding(0);
            this.itemClearChat.Name = "itemClearChat";
            this.itemClearChat.PicIcon = global::WinFrmTalk.Properties.Resources.m_clear_icon;
            this.itemClearChat.Size = new System.Drawing.Size(160, 35);
            this.itemClearChat.TabIndex = 4;
            this.itemClearChat.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ItemClearChat_MouseClick);
            // 
            // ItemFilter
            // 
            this.ItemFilter.BackColor = System.Drawing.Color.Transparent;
            this.ItemFilter.LblName = "标签筛选";
            this.ItemFilter.Location = new System.Drawing.Point(0, 175);
            this.ItemFilter.Margin = new System.Windows.Forms.Padding(0);
            this.ItemFilter.Name = "ItemFilter";
            this.ItemFilter.PicIcon = global::WinFrmTalk.Properties.Resources.m_filter_icon;
            this.ItemFilter.Size = new System.Drawing.Size(160, 35);
            this.ItemFilter.TabIndex = 6;
            this.ItemFilter.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ItemFilter_MouseClick);
            // 
            // FrmRecentMenu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(160, 210);
            this.ControlBox = false;
            this.Controls.Add(this.flpMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "FrmRecentMenu";
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "";
            this.TitleNeed = false;
            this.flpMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flpMenu;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem itemBuildGroup;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem itemAddFd;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem itemAddGroup;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem itemAccount;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem itemClearChat;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem ItemFilter;
    }
}
