namespace WinFrmTalk.Deskpan.Pages
{
    partial class PanFIleMenu
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanFIleMenu));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOpen = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.btnLimit = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.btnDetail = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.btnForward = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.btnRename = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.btnOpenFolder = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.btnDelete = new WinFrmTalk.Controls.CustomControls.RecentMenuItem();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.btnOpen);
            this.flowLayoutPanel1.Controls.Add(this.btnLimit);
            this.flowLayoutPanel1.Controls.Add(this.btnDetail);
            this.flowLayoutPanel1.Controls.Add(this.btnForward);
            this.flowLayoutPanel1.Controls.Add(this.btnRename);
            this.flowLayoutPanel1.Controls.Add(this.btnOpenFolder);
            this.flowLayoutPanel1.Controls.Add(this.btnDelete);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(160, 245);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // btnOpen
            // 
            this.btnOpen.BackColor = System.Drawing.Color.Transparent;
            this.btnOpen.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOpen.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.btnOpen.LblName = "打开";
            this.btnOpen.Location = new System.Drawing.Point(0, 0);
            this.btnOpen.Margin = new System.Windows.Forms.Padding(0);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_open1;
            this.btnOpen.Size = new System.Drawing.Size(160, 35);
            this.btnOpen.TabIndex = 5;
            this.btnOpen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnOpen_MouseClick);
            // 
            // btnLimit
            // 
            this.btnLimit.BackColor = System.Drawing.Color.Transparent;
            this.btnLimit.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnLimit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.btnLimit.LblName = "权限管理";
            this.btnLimit.Location = new System.Drawing.Point(0, 35);
            this.btnLimit.Margin = new System.Windows.Forms.Padding(0);
            this.btnLimit.Name = "btnLimit";
            this.btnLimit.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_limit;
            this.btnLimit.Size = new System.Drawing.Size(160, 35);
            this.btnLimit.TabIndex = 0;
            this.btnLimit.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnLimit_MouseClick);
            // 
            // btnDetail
            // 
            this.btnDetail.BackColor = System.Drawing.Color.Transparent;
            this.btnDetail.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDetail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.btnDetail.LblName = "查看详情";
            this.btnDetail.Location = new System.Drawing.Point(0, 70);
            this.btnDetail.Margin = new System.Windows.Forms.Padding(0);
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_detail;
            this.btnDetail.Size = new System.Drawing.Size(160, 35);
            this.btnDetail.TabIndex = 1;
            this.btnDetail.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnDetail_MouseClick);
            // 
            // btnForward
            // 
            this.btnForward.BackColor = System.Drawing.Color.Transparent;
            this.btnForward.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnForward.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.btnForward.LblName = "转发副本";
            this.btnForward.Location = new System.Drawing.Point(0, 105);
            this.btnForward.Margin = new System.Windows.Forms.Padding(0);
            this.btnForward.Name = "btnForward";
            this.btnForward.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_resend;
            this.btnForward.Size = new System.Drawing.Size(160, 35);
            this.btnForward.TabIndex = 2;
            this.btnForward.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnForward_MouseClick);
            // 
            // btnRename
            // 
            this.btnRename.BackColor = System.Drawing.Color.Transparent;
            this.btnRename.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRename.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.btnRename.LblName = "重命名";
            this.btnRename.Location = new System.Drawing.Point(0, 140);
            this.btnRename.Margin = new System.Windows.Forms.Padding(0);
            this.btnRename.Name = "btnRename";
            this.btnRename.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_update;
            this.btnRename.Size = new System.Drawing.Size(160, 35);
            this.btnRename.TabIndex = 3;
            this.btnRename.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnRename_MouseClick);
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.BackColor = System.Drawing.Color.Transparent;
            this.btnOpenFolder.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOpenFolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.btnOpenFolder.LblName = "查看下载位置";
            this.btnOpenFolder.Location = new System.Drawing.Point(0, 175);
            this.btnOpenFolder.Margin = new System.Windows.Forms.Padding(0);
            this.btnOpenFolder.Name = "btnOpenFolder";
            this.btnOpenFolder.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_folder1;
            this.btnOpenFolder.Size = new System.Drawing.Size(160, 35);
            this.btnOpenFolder.TabIndex = 6;
            this.btnOpenFolder.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnOpenFolder_MouseClick);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDelete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.btnDelete.LblName = "删除";
            this.btnDelete.Location = new System.Drawing.Point(0, 210);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.PicIcon = WinFrmTalk.Properties.Resources.ic_pan_del;
            this.btnDelete.Size = new System.Drawing.Size(160, 35);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnDelete_MouseClick);
            // 
            // PanFIleMenu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(160, 245);
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "PanFIleMenu";
            this.ShowBorder = false;
            this.ShowDrawIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "";
            this.TitleNeed = false;
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem btnLimit;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem btnDetail;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem btnForward;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem btnRename;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem btnDelete;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem btnOpen;
        private WinFrmTalk.Controls.CustomControls.RecentMenuItem btnOpenFolder;
    }
}
