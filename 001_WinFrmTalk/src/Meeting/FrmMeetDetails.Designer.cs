namespace WinFrmTalk.Meeting
{
    partial class FrmMeetDetails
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMeetDetails));
            this.leftLine = new System.Windows.Forms.Label();
            this.tvTitle = new System.Windows.Forms.Label();
            this.tvTime = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.ivType = new System.Windows.Forms.PictureBox();
            this.tvType = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.flowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menu_item_edit = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_item_cancel = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_item_share = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.lab_detial = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.PictureBox();
            this.ivWait = new System.Windows.Forms.PictureBox();
            this.btnJoin = new BaseControls.ButtonEx();
            this.pl_group = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lab_detial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivWait)).BeginInit();
            this.pl_group.SuspendLayout();
            this.SuspendLayout();
            // 
            // leftLine
            // 
            this.leftLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.leftLine.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.leftLine.Location = new System.Drawing.Point(0, 0);
            this.leftLine.Name = "leftLine";
            this.leftLine.Size = new System.Drawing.Size(1, 596);
            this.leftLine.TabIndex = 0;
            // 
            // tvTitle
            // 
            this.tvTitle.AutoEllipsis = true;
            this.tvTitle.AutoSize = true;
            this.tvTitle.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvTitle.ForeColor = System.Drawing.Color.FromArgb(31, 35, 41);
            this.tvTitle.Location = new System.Drawing.Point(17, 62);
            this.tvTitle.MaximumSize = new System.Drawing.Size(185, 21);
            this.tvTitle.Name = "tvTitle";
            this.tvTitle.Size = new System.Drawing.Size(181, 21);
            this.tvTitle.TabIndex = 1;
            this.tvTitle.Text = "12312654361524361524";
            // 
            // tvTime
            // 
            this.tvTime.AutoSize = true;
            this.tvTime.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvTime.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.tvTime.Location = new System.Drawing.Point(42, 98);
            this.tvTime.MaximumSize = new System.Drawing.Size(150, 19);
            this.tvTime.Name = "tvTime";
            this.tvTime.Size = new System.Drawing.Size(91, 17);
            this.tvTime.TabIndex = 2;
            this.tvTime.Text = "11月23日11:16";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Location = new System.Drawing.Point(44, 162);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(200, 27);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::WinFrmTalk.Properties.Resources.ic_meet_detail_user;
            this.pictureBox3.Location = new System.Drawing.Point(20, 167);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(16, 16);
            this.pictureBox3.TabIndex = 8;
            this.pictureBox3.TabStop = false;
            // 
            // ivType
            // 
            this.ivType.Image = global::WinFrmTalk.Properties.Resources.ic_meet_item_screen;
            this.ivType.Location = new System.Drawing.Point(20, 132);
            this.ivType.Name = "ivType";
            this.ivType.Size = new System.Drawing.Size(16, 16);
            this.ivType.TabIndex = 7;
            this.ivType.TabStop = false;
            // 
            // tvType
            // 
            this.tvType.AutoSize = true;
            this.tvType.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvType.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.tvType.Location = new System.Drawing.Point(42, 131);
            this.tvType.Name = "tvType";
            this.tvType.Size = new System.Drawing.Size(56, 17);
            this.tvType.TabIndex = 6;
            this.tvType.Text = "语音会议";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::WinFrmTalk.Properties.Resources.ic_meet_detail_time;
            this.pictureBox1.Location = new System.Drawing.Point(20, 99);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // flowPanel
            // 
            this.flowPanel.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
            this.flowPanel.Location = new System.Drawing.Point(0, 0);
            this.flowPanel.Name = "flowPanel";
            this.flowPanel.Size = new System.Drawing.Size(220, 141);
            this.flowPanel.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.panel4.Location = new System.Drawing.Point(20, 204);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(220, 1);
            this.panel4.TabIndex = 5;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_item_edit,
            this.menu_item_cancel,
            this.menu_item_share});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 70);
            // 
            // menu_item_edit
            // 
            this.menu_item_edit.Name = "menu_item_edit";
            this.menu_item_edit.Size = new System.Drawing.Size(124, 22);
            this.menu_item_edit.Text = "修改会议";
            this.menu_item_edit.Click += new System.EventHandler(this.menu_item_edit_Click);
            // 
            // menu_item_cancel
            // 
            this.menu_item_cancel.Name = "menu_item_cancel";
            this.menu_item_cancel.Size = new System.Drawing.Size(124, 22);
            this.menu_item_cancel.Text = "取消会议";
            this.menu_item_cancel.Click += new System.EventHandler(this.menu_item_cancel_Click);
            // 
            // menu_item_share
            // 
            this.menu_item_share.Name = "menu_item_share";
            this.menu_item_share.Size = new System.Drawing.Size(124, 22);
            this.menu_item_share.Text = "分享会议";
            this.menu_item_share.Click += new System.EventHandler(this.menu_item_share_Click);
            // 
            // label2
            // 
            this.label2.AutoEllipsis = true;
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.label2.Location = new System.Drawing.Point(19, 18);
            this.label2.MaximumSize = new System.Drawing.Size(170, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 19);
            this.label2.TabIndex = 12;
            this.label2.Text = "详情";
            // 
            // lab_detial
            // 
            this.lab_detial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lab_detial.Image = ((System.Drawing.Image)(resources.GetObject("lab_detial.Image")));
            this.lab_detial.Location = new System.Drawing.Point(198, 16);
            this.lab_detial.Name = "lab_detial";
            this.lab_detial.Size = new System.Drawing.Size(22, 22);
            this.lab_detial.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.lab_detial.TabIndex = 145;
            this.lab_detial.TabStop = false;
            this.lab_detial.Visible = false;
            this.lab_detial.Click += new System.EventHandler(this.lab_detial_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Image = global::WinFrmTalk.Properties.Resources.ic_sub_close;
            this.btnClose.Location = new System.Drawing.Point(226, 16);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(22, 22);
            this.btnClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnClose.TabIndex = 146;
            this.btnClose.TabStop = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ivWait
            // 
            this.ivWait.Image = ((System.Drawing.Image)(resources.GetObject("ivWait.Image")));
            this.ivWait.Location = new System.Drawing.Point(200, 64);
            this.ivWait.Name = "ivWait";
            this.ivWait.Size = new System.Drawing.Size(40, 17);
            this.ivWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ivWait.TabIndex = 11;
            this.ivWait.TabStop = false;
            this.ivWait.Visible = false;
            // 
            // btnJoin
            // 
            this.btnJoin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnJoin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnJoin.EnterColor = System.Drawing.Color.FromArgb(26, 173, 25);
            this.btnJoin.FillColor = System.Drawing.Color.FromArgb(49, 201, 49);
            this.btnJoin.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnJoin.ForeColor = System.Drawing.Color.White;
            this.btnJoin.FrameColor = System.Drawing.Color.FromArgb(49, 201, 49);
            this.btnJoin.Location = new System.Drawing.Point(20, 546);
            this.btnJoin.Name = "btnJoin";
            this.btnJoin.Raduis = 3;
            this.btnJoin.Size = new System.Drawing.Size(220, 30);
            this.btnJoin.TabIndex = 147;
            this.btnJoin.Text = "加入会议";
            this.btnJoin.Visible = false;
            this.btnJoin.Click += new System.EventHandler(this.label1_Click);
            // 
            // pl_group
            // 
            this.pl_group.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pl_group.Controls.Add(this.flowPanel);
            this.pl_group.Location = new System.Drawing.Point(20, 206);
            this.pl_group.Name = "pl_group";
            this.pl_group.Size = new System.Drawing.Size(220, 320);
            this.pl_group.TabIndex = 0;
            // 
            // FrmMeetDetails
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(252, 252, 252);
            this.ClientSize = new System.Drawing.Size(260, 596);
            this.Controls.Add(this.pl_group);
            this.Controls.Add(this.btnJoin);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.ivWait);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.tvTitle);
            this.Controls.Add(this.tvType);
            this.Controls.Add(this.ivType);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lab_detial);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tvTime);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.leftLine);
            this.Name = "FrmMeetDetails";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmMeetDetails";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lab_detial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivWait)).EndInit();
            this.pl_group.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label leftLine;
        private System.Windows.Forms.Label tvTitle;
        private System.Windows.Forms.Label tvTime;
        private System.Windows.Forms.FlowLayoutPanel flowPanel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox ivType;
        private System.Windows.Forms.Label tvType;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menu_item_edit;
        private System.Windows.Forms.ToolStripMenuItem menu_item_cancel;
        private System.Windows.Forms.ToolStripMenuItem menu_item_share;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox lab_detial;
        private System.Windows.Forms.PictureBox btnClose;
        private System.Windows.Forms.PictureBox ivWait;
        private BaseControls.ButtonEx btnJoin;
        private System.Windows.Forms.Panel pl_group;
    }
}
