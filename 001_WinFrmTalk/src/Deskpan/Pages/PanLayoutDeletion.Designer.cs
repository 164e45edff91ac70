namespace WinFrmTalk.Deskpan.Pages
{
    partial class PanLayoutDeletion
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanLayoutDeletion));
            this.vScrollBar = new TestListView.XScrollBar();
            this.limitPanel = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label10 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelected = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.delLayout = new System.Windows.Forms.Panel();
            this.btnDeletion = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.btnRestore = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cmsItemMenu = new CCWin.SkinControl.SkinContextMenuStrip();
            this.menuItem_Detail = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Recover = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.limitPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSelected)).BeginInit();
            this.delLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.cmsItemMenu.SuspendLayout();
            this.SuspendLayout();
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
            // limitPanel
            // 
            this.limitPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.limitPanel.Controls.Add(this.flowLayoutPanel1);
            this.limitPanel.Location = new System.Drawing.Point(6, 48);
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
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label10.ForeColor = System.Drawing.Color.FromArgb(150, 151, 153);
            this.label10.Location = new System.Drawing.Point(46, 18);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(32, 17);
            this.label10.TabIndex = 38;
            this.label10.Text = "名称";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(150, 151, 153);
            this.label1.Location = new System.Drawing.Point(368, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 17);
            this.label1.TabIndex = 41;
            this.label1.Text = "删除时间";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(150, 151, 153);
            this.label2.Location = new System.Drawing.Point(538, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 17);
            this.label2.TabIndex = 42;
            this.label2.Text = "大小";
            // 
            // btnSelected
            // 
            this.btnSelected.Image = global::WinFrmTalk.Properties.Resources.ic_RdunCheck;
            this.btnSelected.Location = new System.Drawing.Point(16, 19);
            this.btnSelected.Name = "btnSelected";
            this.btnSelected.Size = new System.Drawing.Size(14, 14);
            this.btnSelected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnSelected.TabIndex = 43;
            this.btnSelected.TabStop = false;
            this.btnSelected.Click += new System.EventHandler(this.btnSelected_Click);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label3.Location = new System.Drawing.Point(6, 47);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(607, 1);
            this.label3.TabIndex = 35;
            // 
            // delLayout
            // 
            this.delLayout.Controls.Add(this.btnDeletion);
            this.delLayout.Controls.Add(this.pictureBox2);
            this.delLayout.Controls.Add(this.btnRestore);
            this.delLayout.Controls.Add(this.pictureBox1);
            this.delLayout.Location = new System.Drawing.Point(362, 6);
            this.delLayout.Name = "delLayout";
            this.delLayout.Size = new System.Drawing.Size(239, 32);
            this.delLayout.TabIndex = 44;
            this.delLayout.Visible = false;
            // 
            // btnDeletion
            // 
            this.btnDeletion.AutoSize = true;
            this.btnDeletion.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnDeletion.ForeColor = System.Drawing.Color.FromArgb(255, 51, 51);
            this.btnDeletion.Location = new System.Drawing.Point(171, 8);
            this.btnDeletion.Name = "btnDeletion";
            this.btnDeletion.Size = new System.Drawing.Size(56, 17);
            this.btnDeletion.TabIndex = 46;
            this.btnDeletion.Text = "彻底删除";
            this.btnDeletion.Click += new System.EventHandler(this.btnDeletion_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::WinFrmTalk.Properties.Resources.ic_pan_del_del;
            this.pictureBox2.Location = new System.Drawing.Point(150, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 47;
            this.pictureBox2.TabStop = false;
            // 
            // btnRestore
            // 
            this.btnRestore.AutoSize = true;
            this.btnRestore.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnRestore.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.btnRestore.Location = new System.Drawing.Point(83, 8);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(32, 17);
            this.btnRestore.TabIndex = 45;
            this.btnRestore.Text = "还原";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::WinFrmTalk.Properties.Resources.ic_pan_del_restore;
            this.pictureBox1.Location = new System.Drawing.Point(62, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 45;
            this.pictureBox1.TabStop = false;
            // 
            // cmsItemMenu
            // 
            this.cmsItemMenu.Arrow = System.Drawing.Color.Black;
            this.cmsItemMenu.Back = System.Drawing.Color.White;
            this.cmsItemMenu.BackRadius = 1;
            this.cmsItemMenu.Base = System.Drawing.Color.White;
            this.cmsItemMenu.DropDownImageSeparator = System.Drawing.Color.FromArgb(197, 197, 197);
            this.cmsItemMenu.DropShadowEnabled = false;
            this.cmsItemMenu.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmsItemMenu.Fore = System.Drawing.Color.Black;
            this.cmsItemMenu.HoverFore = System.Drawing.Color.Black;
            this.cmsItemMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsItemMenu.ItemAnamorphosis = false;
            this.cmsItemMenu.ItemBorder = System.Drawing.Color.FromArgb(224, 224, 224);
            this.cmsItemMenu.ItemBorderShow = false;
            this.cmsItemMenu.ItemHover = System.Drawing.Color.FromArgb(224, 224, 224);
            this.cmsItemMenu.ItemPressed = System.Drawing.Color.FromArgb(224, 224, 224);
            this.cmsItemMenu.ItemRadius = 1;
            this.cmsItemMenu.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.cmsItemMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem_Detail,
            this.menuItem_Recover,
            this.menuItem_Delete});
            this.cmsItemMenu.ItemSplitter = System.Drawing.Color.FromArgb(224, 224, 224);
            this.cmsItemMenu.Name = "contentMenuStrip";
            this.cmsItemMenu.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.cmsItemMenu.Size = new System.Drawing.Size(125, 70);
            this.cmsItemMenu.SkinAllColor = true;
            this.cmsItemMenu.TitleAnamorphosis = false;
            this.cmsItemMenu.TitleColor = System.Drawing.Color.White;
            this.cmsItemMenu.TitleRadius = 4;
            this.cmsItemMenu.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // menuItem_Detail
            // 
            this.menuItem_Detail.Name = "menuItem_Detail";
            this.menuItem_Detail.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Detail.Text = "详情";
            this.menuItem_Detail.Click += new System.EventHandler(this.menuItem_Detail_Click);
            // 
            // menuItem_Recover
            // 
            this.menuItem_Recover.Name = "menuItem_Recover";
            this.menuItem_Recover.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Recover.Text = "还原";
            this.menuItem_Recover.Click += new System.EventHandler(this.menuItem_Recover_Click);
            // 
            // menuItem_Delete
            // 
            this.menuItem_Delete.Name = "menuItem_Delete";
            this.menuItem_Delete.Size = new System.Drawing.Size(124, 22);
            this.menuItem_Delete.Text = "彻底删除";
            this.menuItem_Delete.Click += new System.EventHandler(this.menuItem_Delete_Click);
            // 
            // PanLayoutDeletion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnSelected);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.limitPanel);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.delLayout);
            this.Name = "PanLayoutDeletion";
            this.Size = new System.Drawing.Size(630, 574);
            this.limitPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnSelected)).EndInit();
            this.delLayout.ResumeLayout(false);
            this.delLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.cmsItemMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private TestListView.XScrollBar vScrollBar;
        private System.Windows.Forms.Panel limitPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox btnSelected;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel delLayout;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label btnRestore;
        private System.Windows.Forms.Label btnDeletion;
        private System.Windows.Forms.PictureBox pictureBox2;
        private CCWin.SkinControl.SkinContextMenuStrip cmsItemMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Detail;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Recover;
        private System.Windows.Forms.ToolStripMenuItem menuItem_Delete;
    }
}
