namespace WinFrmTalk {
    partial class CompanyListLayout {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnPlus = new System.Windows.Forms.Button();
            this.btnVerifyNotify = new System.Windows.Forms.Button();
            this.cmsDepartment = new CCWin.SkinControl.SkinContextMenuStrip();
            this.AddSubdivisions = new System.Windows.Forms.ToolStripMenuItem();
            this.AddMember = new System.Windows.Forms.ToolStripMenuItem();
            this.EditDepartmentName = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCreateDepart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDepartChat = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsCompany = new CCWin.SkinControl.SkinContextMenuStrip();
            this.AddDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.EditCompany = new System.Windows.Forms.ToolStripMenuItem();
            this.LookCompanyEqcode = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteCompany = new System.Windows.Forms.ToolStripMenuItem();
            this.CreateCompanyGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsCompanyMore = new CCWin.SkinControl.SkinContextMenuStrip();
            this.CreateCompany = new System.Windows.Forms.ToolStripMenuItem();
            this.SearchCompany = new System.Windows.Forms.ToolStripMenuItem();
            this.UserSearch = new WinFrmTalk.Controls.CustomControls.UserSearch();
            this.xListView = new TestListView.SuperListView();
            this.cmsDepartment.SuspendLayout();
            this.cmsCompany.SuspendLayout();
            this.cmsCompanyMore.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPlus
            // 
            this.btnPlus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPlus.BackgroundImage = global::WinFrmTalk.Properties.Resources.ic_friend_add_bg;
            this.btnPlus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPlus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.btnPlus.FlatAppearance.BorderSize = 0;
            this.btnPlus.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.btnPlus.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.btnPlus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlus.Image = global::WinFrmTalk.Properties.Resources.ic_friend_add_normal;
            this.btnPlus.Location = new System.Drawing.Point(202, 28);
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.Size = new System.Drawing.Size(25, 25);
            this.btnPlus.TabIndex = 23;
            this.toolTip1.SetToolTip(this.btnPlus, "同事菜单");
            this.btnPlus.UseVisualStyleBackColor = true;
            this.btnPlus.Click += new System.EventHandler(this.Company_More_Click);
            // 
            // btnVerifyNotify
            // 
            this.btnVerifyNotify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerifyNotify.BackgroundImage = global::WinFrmTalk.Properties.Resources.ic_friend_add_bg;
            this.btnVerifyNotify.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnVerifyNotify.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.btnVerifyNotify.FlatAppearance.BorderSize = 0;
            this.btnVerifyNotify.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.btnVerifyNotify.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.btnVerifyNotify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVerifyNotify.Image = global::WinFrmTalk.Properties.Resources.ic_company_notify;
            this.btnVerifyNotify.Location = new System.Drawing.Point(169, 28);
            this.btnVerifyNotify.Name = "btnVerifyNotify";
            this.btnVerifyNotify.Size = new System.Drawing.Size(25, 25);
            this.btnVerifyNotify.TabIndex = 26;
            this.toolTip1.SetToolTip(this.btnVerifyNotify, "新的同事");
            this.btnVerifyNotify.UseVisualStyleBackColor = true;
            this.btnVerifyNotify.Click += new System.EventHandler(this.btnVerifyNotify_Click);
            // 
            // cmsDepartment
            // 
            this.cmsDepartment.Arrow = System.Drawing.Color.Black;
            this.cmsDepartment.Back = System.Drawing.Color.White;
            this.cmsDepartment.BackColor = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsDepartment.BackRadius = 4;
            this.cmsDepartment.Base = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsDepartment.DropDownImageSeparator = System.Drawing.Color.FromArgb(197, 197, 197);
            this.cmsDepartment.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmsDepartment.Fore = System.Drawing.Color.Black;
            this.cmsDepartment.HoverFore = System.Drawing.Color.Black;
            this.cmsDepartment.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.cmsDepartment.ItemAnamorphosis = false;
            this.cmsDepartment.ItemBorder = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsDepartment.ItemBorderShow = false;
            this.cmsDepartment.ItemHover = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsDepartment.ItemPressed = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsDepartment.ItemRadius = 4;
            this.cmsDepartment.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.cmsDepartment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddSubdivisions,
            this.AddMember,
            this.EditDepartmentName,
            this.DeleteDepartment,
            this.tsmCreateDepart,
            this.tsmDepartChat});
            this.cmsDepartment.ItemSplitter = System.Drawing.Color.Silver;
            this.cmsDepartment.Name = "contextMenuStrip2";
            this.cmsDepartment.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.cmsDepartment.Size = new System.Drawing.Size(149, 136);
            this.cmsDepartment.SkinAllColor = true;
            this.cmsDepartment.Tag = "";
            this.cmsDepartment.TitleAnamorphosis = true;
            this.cmsDepartment.TitleColor = System.Drawing.Color.White;
            this.cmsDepartment.TitleRadius = 4;
            this.cmsDepartment.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.cmsDepartment.Opening += new System.ComponentModel.CancelEventHandler(this.RightMenuStrip_Opening);
            // 
            // AddSubdivisions
            // 
            this.AddSubdivisions.Name = "AddSubdivisions";
            this.AddSubdivisions.Size = new System.Drawing.Size(148, 22);
            this.AddSubdivisions.Text = "添加子部门";
            this.AddSubdivisions.Click += new System.EventHandler(this.AddSubdivisions_Click);
            // 
            // AddMember
            // 
            this.AddMember.Name = "AddMember";
            this.AddMember.Size = new System.Drawing.Size(148, 22);
            this.AddMember.Text = "添加成员";
            this.AddMember.Click += new System.EventHandler(this.AddMember_Click);
            // 
            // EditDepartmentName
            // 
            this.EditDepartmentName.Name = "EditDepartmentName";
            this.EditDepartmentName.Size = new System.Drawing.Size(148, 22);
            this.EditDepartmentName.Text = "修改部门名";
            this.EditDepartmentName.Click += new System.EventHandler(this.EditDepartmentName_Click);
            // 
            // DeleteDepartment
            // 
            this.DeleteDepartment.Name = "DeleteDepartment";
            this.DeleteDepartment.Size = new System.Drawing.Size(148, 22);
            this.DeleteDepartment.Text = "删除部门";
            this.DeleteDepartment.Click += new System.EventHandler(this.DeleteDepartment_Click);
            // 
            // tsmCreateDepart
            // 
            this.tsmCreateDepart.Name = "tsmCreateDepart";
            this.tsmCreateDepart.Size = new System.Drawing.Size(148, 22);
            this.tsmCreateDepart.Text = "创建部门群";
            this.tsmCreateDepart.Click += new System.EventHandler(this.tsmCreateDepart_Click);
            // 
            // tsmDepartChat
            // 
            this.tsmDepartChat.Name = "tsmDepartChat";
            this.tsmDepartChat.Size = new System.Drawing.Size(148, 22);
            this.tsmDepartChat.Text = "创建部门群聊";
            this.tsmDepartChat.Visible = false;
            this.tsmDepartChat.Click += new System.EventHandler(this.tsmDepartChat_Click);
            // 
            // cmsCompany
            // 
            this.cmsCompany.Arrow = System.Drawing.Color.Black;
            this.cmsCompany.Back = System.Drawing.Color.White;
            this.cmsCompany.BackColor = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsCompany.BackRadius = 4;
            this.cmsCompany.Base = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsCompany.DropDownImageSeparator = System.Drawing.Color.FromArgb(197, 197, 197);
            this.cmsCompany.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmsCompany.Fore = System.Drawing.Color.Black;
            this.cmsCompany.HoverFore = System.Drawing.Color.Black;
            this.cmsCompany.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.cmsCompany.ItemAnamorphosis = false;
            this.cmsCompany.ItemBorder = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsCompany.ItemBorderShow = false;
            this.cmsCompany.ItemHover = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsCompany.ItemPressed = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsCompany.ItemRadius = 4;
            this.cmsCompany.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.cmsCompany.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddDepartment,
            this.EditCompany,
            this.LookCompanyEqcode,
            this.DeleteCompany,
            this.CreateCompanyGroup});
            this.cmsCompany.ItemSplitter = System.Drawing.Color.Silver;
            this.cmsCompany.Name = "contextMenuStrip1";
            this.cmsCompany.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.cmsCompany.Size = new System.Drawing.Size(137, 114);
            this.cmsCompany.SkinAllColor = true;
            this.cmsCompany.Tag = "";
            this.cmsCompany.TitleAnamorphosis = true;
            this.cmsCompany.TitleColor = System.Drawing.Color.White;
            this.cmsCompany.TitleRadius = 4;
            this.cmsCompany.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.cmsCompany.Opening += new System.ComponentModel.CancelEventHandler(this.RightMenuStrip_Opening);
            // 
            // AddDepartment
            // 
            this.AddDepartment.Name = "AddDepartment";
            this.AddDepartment.Size = new System.Drawing.Size(136, 22);
            this.AddDepartment.Text = "添加部门";
            this.AddDepartment.Click += new System.EventHandler(this.AddDepartment_Click);
            // 
            // EditCompany
            // 
            this.EditCompany.Name = "EditCompany";
            this.EditCompany.Size = new System.Drawing.Size(136, 22);
            this.EditCompany.Text = "修改公司名";
            this.EditCompany.Click += new System.EventHandler(this.EditCompany_Click);
            // 
            // LookCompanyEqcode
            // 
            this.LookCompanyEqcode.Name = "LookCompanyEqcode";
            this.LookCompanyEqcode.Size = new System.Drawing.Size(136, 22);
            this.LookCompanyEqcode.Text = "公司二维码";
            this.LookCompanyEqcode.Click += new System.EventHandler(this.LookCompanyEqcode_Click);
            // 
            // DeleteCompany
            // 
            this.DeleteCompany.Name = "DeleteCompany";
            this.DeleteCompany.Size = new System.Drawing.Size(136, 22);
            this.DeleteCompany.Text = "删除公司";
            this.DeleteCompany.Click += new System.EventHandler(this.DeleteCompany_Click);
            // 
            // CreateCompanyGroup
            // 
            this.CreateCompanyGroup.Name = "CreateCompanyGroup";
            this.CreateCompanyGroup.Size = new System.Drawing.Size(136, 22);
            this.CreateCompanyGroup.Text = "创建公司群";
            this.CreateCompanyGroup.Click += new System.EventHandler(this.CreateCompanyGroup_Click);
            // 
            // cmsCompanyMore
            // 
            this.cmsCompanyMore.Arrow = System.Drawing.Color.Black;
            this.cmsCompanyMore.Back = System.Drawing.Color.White;
            this.cmsCompanyMore.BackColor = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsCompanyMore.BackRadius = 4;
            this.cmsCompanyMore.Base = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsCompanyMore.DropDownImageSeparator = System.Drawing.Color.FromArgb(197, 197, 197);
            this.cmsCompanyMore.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmsCompanyMore.Fore = System.Drawing.Color.Black;
            this.cmsCompanyMore.HoverFore = System.Drawing.Color.Black;
            this.cmsCompanyMore.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.cmsCompanyMore.ItemAnamorphosis = false;
            this.cmsCompanyMore.ItemBorder = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsCompanyMore.ItemBorderShow = false;
            this.cmsCompanyMore.ItemHover = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsCompanyMore.ItemPressed = System.Drawing.Color.FromArgb(230, 233, 237);
            this.cmsCompanyMore.ItemRadius = 4;
            this.cmsCompanyMore.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.cmsCompanyMore.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CreateCompany,
            this.SearchCompany});
            this.cmsCompanyMore.ItemSplitter = System.Drawing.Color.Silver;
            this.cmsCompanyMore.Name = "contextMenuStrip1";
            this.cmsCompanyMore.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.cmsCompanyMore.Size = new System.Drawing.Size(125, 48);
            this.cmsCompanyMore.SkinAllColor = true;
            this.cmsCompanyMore.Tag = "";
            this.cmsCompanyMore.TitleAnamorphosis = true;
            this.cmsCompanyMore.TitleColor = System.Drawing.Color.White;
            this.cmsCompanyMore.TitleRadius = 4;
            this.cmsCompanyMore.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            // 
            // CreateCompany
            // 
            this.CreateCompany.Name = "CreateCompany";
            this.CreateCompany.Size = new System.Drawing.Size(124, 22);
            this.CreateCompany.Text = "创建公司";
            this.CreateCompany.Click += new System.EventHandler(this.CreateCompany_Click);
            // 
            // SearchCompany
            // 
            this.SearchCompany.Name = "SearchCompany";
            this.SearchCompany.Size = new System.Drawing.Size(124, 22);
            this.SearchCompany.Text = "搜索公司";
            this.SearchCompany.Click += new System.EventHandler(this.SearchCompany_Click);
            // 
            // UserSearch
            // 
            this.UserSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.UserSearch.AutoSearch = true;
            this.UserSearch.BackColor = System.Drawing.Color.FromArgb(219, 217, 216);
            this.UserSearch.Content = "";
            this.UserSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UserSearch.FillColor = System.Drawing.Color.FromArgb(219, 217, 216);
            this.UserSearch.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.UserSearch.Location = new System.Drawing.Point(13, 28);
            this.UserSearch.LoseFocusResume = false;
            this.UserSearch.Name = "UserSearch";
            this.UserSearch.OnSearchClick = null;
            this.UserSearch.SearchPadding = 0;
            this.UserSearch.Size = new System.Drawing.Size(147, 25);
            this.UserSearch.TabIndex = 25;
            // 
            // xListView
            // 
            this.xListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.xListView.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.xListView.Location = new System.Drawing.Point(0, 64);
            this.xListView.Name = "xListView";
            this.xListView.NoMouseMove = false;
            this.xListView.ScrollBarWidth = 10;
            this.xListView.Size = new System.Drawing.Size(235, 415);
            this.xListView.TabIndex = 24;
            // 
            // CompanyListLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.Controls.Add(this.btnVerifyNotify);
            this.Controls.Add(this.UserSearch);
            this.Controls.Add(this.xListView);
            this.Controls.Add(this.btnPlus);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CompanyListLayout";
            this.Size = new System.Drawing.Size(235, 481);
            this.cmsDepartment.ResumeLayout(false);
            this.cmsCompany.ResumeLayout(false);
            this.cmsCompanyMore.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnPlus;
        private TestListView.SuperListView xListView;
        private WinFrmTalk.Controls.CustomControls.UserSearch UserSearch;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnVerifyNotify;
        private CCWin.SkinControl.SkinContextMenuStrip cmsDepartment;
        private System.Windows.Forms.ToolStripMenuItem AddSubdivisions;
        private System.Windows.Forms.ToolStripMenuItem AddMember;
        private System.Windows.Forms.ToolStripMenuItem EditDepartmentName;
        private System.Windows.Forms.ToolStripMenuItem DeleteDepartment;
        private System.Windows.Forms.ToolStripMenuItem tsmCreateDepart;
        private System.Windows.Forms.ToolStripMenuItem tsmDepartChat;
        private CCWin.SkinControl.SkinContextMenuStrip cmsCompany;
        private System.Windows.Forms.ToolStripMenuItem AddDepartment;
        private System.Windows.Forms.ToolStripMenuItem LookCompanyEqcode;
        private System.Windows.Forms.ToolStripMenuItem DeleteCompany;
        private System.Windows.Forms.ToolStripMenuItem CreateCompanyGroup;
        private System.Windows.Forms.ToolStripMenuItem EditCompany;
        private CCWin.SkinControl.SkinContextMenuStrip cmsCompanyMore;
        private System.Windows.Forms.ToolStripMenuItem CreateCompany;
        private System.Windows.Forms.ToolStripMenuItem SearchCompany;
    }
}
