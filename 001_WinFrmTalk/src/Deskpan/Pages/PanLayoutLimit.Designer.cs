namespace WinFrmTalk.Deskpan.Pages
{
    partial class PanLayoutLimit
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WinFrmTalk.Deskpan.Pages.PanLayoutLimit));
			this.label2 = new System.Windows.Forms.Label();
			this.tvLoadCount = new System.Windows.Forms.Label();
			this.tvName = new System.Windows.Forms.Label();
			this.ivIcon = new System.Windows.Forms.PictureBox();
			this.skLIne = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.label5 = new System.Windows.Forms.Label();
			this.xListView1 = new TestListView.SuperListView();
			this.buttonEx1 = new BaseControls.ButtonEx();
			this.lookMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.itemSendLocate = new System.Windows.Forms.ToolStripMenuItem();
			this.itemLocateShare = new System.Windows.Forms.ToolStripMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.checkUpload = new WinFrmTalk.Controls.CustomControls.USEToggle();
			((System.ComponentModel.ISupportInitialize)(this.ivIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.lookMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
			this.label2.Location = new System.Drawing.Point(20, 18);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 19);
			this.label2.TabIndex = 45;
			this.label2.Text = "权限管理";
			// 
			// tvLoadCount
			// 
			this.tvLoadCount.AutoSize = true;
			this.tvLoadCount.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tvLoadCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(151)))), ((int)(((byte)(153)))));
			this.tvLoadCount.Location = new System.Drawing.Point(20, 163);
			this.tvLoadCount.Name = "tvLoadCount";
			this.tvLoadCount.Size = new System.Drawing.Size(44, 17);
			this.tvLoadCount.TabIndex = 43;
			this.tvLoadCount.Text = "管理员";
			// 
			// tvName
			// 
			this.tvName.AutoEllipsis = true;
			this.tvName.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.tvName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
			this.tvName.Location = new System.Drawing.Point(48, 62);
			this.tvName.MaximumSize = new System.Drawing.Size(192, 40);
			this.tvName.Name = "tvName";
			this.tvName.Size = new System.Drawing.Size(192, 40);
			this.tvName.TabIndex = 53;
			this.tvName.Text = "操作文档操作文档操作文档操作文档操作文档";
			// 
			// ivIcon
			// 
			this.ivIcon.Location = new System.Drawing.Point(22, 63);
			this.ivIcon.Name = "ivIcon";
			this.ivIcon.Size = new System.Drawing.Size(20, 20);
			this.ivIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.ivIcon.TabIndex = 54;
			this.ivIcon.TabStop = false;
			// 
			// skLIne
			// 
			this.skLIne.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.skLIne.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.skLIne.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(151)))), ((int)(((byte)(153)))));
			this.skLIne.Location = new System.Drawing.Point(20, 107);
			this.skLIne.Name = "skLIne";
			this.skLIne.Size = new System.Drawing.Size(220, 1);
			this.skLIne.TabIndex = 55;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Location = new System.Drawing.Point(222, 17);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(20, 20);
			this.pictureBox2.TabIndex = 56;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Visible = false;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.label5.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(151)))), ((int)(((byte)(153)))));
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(1, 620);
			this.label5.TabIndex = 62;
			// 
			// xListView1
			// 
			this.xListView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.xListView1.Location = new System.Drawing.Point(1, 190);
			this.xListView1.Name = "xListView1";
			this.xListView1.NoMouseMove = false;
			this.xListView1.ScrollBarWidth = 10;
			this.xListView1.Size = new System.Drawing.Size(260, 352);
			this.xListView1.TabIndex = 68;
			// 
			// buttonEx1
			// 
			this.buttonEx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonEx1.EnterColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(173)))), ((int)(((byte)(25)))));
			this.buttonEx1.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
			this.buttonEx1.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.buttonEx1.ForeColor = System.Drawing.Color.White;
			this.buttonEx1.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
			this.buttonEx1.Location = new System.Drawing.Point(20, 570);
			this.buttonEx1.Name = "buttonEx1";
			this.buttonEx1.Raduis = 6;
			this.buttonEx1.Size = new System.Drawing.Size(220, 30);
			this.buttonEx1.TabIndex = 143;
			this.buttonEx1.Text = "添加管理员";
			this.buttonEx1.Click += new System.EventHandler(this.buttonEx1_Click);
			// 
			// lookMenuStrip
			// 
			this.lookMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemSendLocate,
            this.itemLocateShare});
			this.lookMenuStrip.Name = "locateMenuStrip";
			this.lookMenuStrip.Size = new System.Drawing.Size(137, 48);
			// 
			// itemSendLocate
			// 
			this.itemSendLocate.Name = "itemSendLocate";
			this.itemSendLocate.Size = new System.Drawing.Size(136, 22);
			this.itemSendLocate.Tag = "0";
			this.itemSendLocate.Text = "全员访问";
			this.itemSendLocate.Click += new System.EventHandler(this.itemSendLocate_Click);
			// 
			// itemLocateShare
			// 
			this.itemLocateShare.Name = "itemLocateShare";
			this.itemLocateShare.Size = new System.Drawing.Size(136, 22);
			this.itemLocateShare.Tag = "1";
			this.itemLocateShare.Text = "指定人访问";
			this.itemLocateShare.Click += new System.EventHandler(this.itemSendLocate_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(151)))), ((int)(((byte)(153)))));
			this.label1.Location = new System.Drawing.Point(20, 128);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(128, 17);
			this.label1.TabIndex = 144;
			this.label1.Text = "允许普通成员上传文件";
			// 
			// checkUpload
			// 
			this.checkUpload.BackColor = System.Drawing.Color.Transparent;
			this.checkUpload.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.checkUpload.Checked = false;
			this.checkUpload.checkStyle = WinFrmTalk.Controls.CustomControls.CheckStyle.style1;
			this.checkUpload.Cursor = System.Windows.Forms.Cursors.Hand;
			this.checkUpload.Location = new System.Drawing.Point(206, 128);
			this.checkUpload.Name = "checkUpload";
			this.checkUpload.Size = new System.Drawing.Size(34, 16);
			this.checkUpload.TabIndex = 145;
			this.checkUpload.Tag = "1";
			this.checkUpload.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkUpload_MouseClick);
			// 
			// PanLayoutLimit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(260, 620);
			this.Controls.Add(this.checkUpload);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonEx1);
			this.Controls.Add(this.xListView1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.skLIne);
			this.Controls.Add(this.ivIcon);
			this.Controls.Add(this.tvName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tvLoadCount);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "PanLayoutLimit";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "";
			((System.ComponentModel.ISupportInitialize)(this.ivIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.lookMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label tvLoadCount;
        private System.Windows.Forms.Label tvName;
        private System.Windows.Forms.PictureBox ivIcon;
        private System.Windows.Forms.Label skLIne;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label5;
        private TestListView.SuperListView xListView1;
		private BaseControls.ButtonEx buttonEx1;
		private System.Windows.Forms.ContextMenuStrip lookMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem itemSendLocate;
		private System.Windows.Forms.ToolStripMenuItem itemLocateShare;
		private System.Windows.Forms.Label label1;
		private Controls.CustomControls.USEToggle checkUpload;
	}
}
