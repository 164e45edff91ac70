namespace WinFrmTalk.View {
    partial class FrmInviteToGroup {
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmInviteToGroup));
            this.tvReson = new System.Windows.Forms.Label();
            this.tabPal = new System.Windows.Forms.FlowLayoutPanel();
            this.btnConfirm = new BaseControls.ButtonEx();
            this.ivHead = new System.Windows.Forms.AvatarViewx();
            this.tvDescription = new System.Windows.Forms.Label();
            this.tvName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ivHead)).BeginInit();
            this.SuspendLayout();
            // 
            // tvReson
            // 
            this.tvReson.AutoEllipsis = true;
            this.tvReson.AutoSize = true;
            this.tvReson.BackColor = System.Drawing.Color.Transparent;
            this.tvReson.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvReson.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.tvReson.Location = new System.Drawing.Point(18, 256);
            this.tvReson.MaximumSize = new System.Drawing.Size(310, 40);
            this.tvReson.Name = "tvReson";
            this.tvReson.Size = new System.Drawing.Size(304, 40);
            this.tvReson.TabIndex = 29;
            this.tvReson.Text = "邀请原因:邀请原因:邀请原因:邀请原因:邀请原因:邀请原因:邀请原因:";
            this.tvReson.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tvReson.UseMnemonic = false;
            // 
            // tabPal
            // 
            this.tabPal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tabPal.AutoScroll = true;
            this.tabPal.Location = new System.Drawing.Point(10, 331);
            this.tabPal.Name = "tabPal";
            this.tabPal.Size = new System.Drawing.Size(315, 80);
            this.tabPal.TabIndex = 28;
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnConfirm.BackColor = System.Drawing.Color.White;
            this.btnConfirm.EnterColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(173)))), ((int)(((byte)(25)))));
            this.btnConfirm.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnConfirm.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(201)))), ((int)(((byte)(49)))));
            this.btnConfirm.Location = new System.Drawing.Point(20, 438);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Raduis = 3;
            this.btnConfirm.Size = new System.Drawing.Size(290, 34);
            this.btnConfirm.TabIndex = 26;
            this.btnConfirm.Text = "确认邀请";
            this.btnConfirm.Click += new System.EventHandler(this.Confirm_Click);
            // 
            // ivHead
            // 
            this.ivHead.ErrorImage = null;
            this.ivHead.InitialImage = null;
            this.ivHead.Location = new System.Drawing.Point(131, 76);
            this.ivHead.Name = "ivHead";
            this.ivHead.Size = new System.Drawing.Size(70, 70);
            this.ivHead.TabIndex = 25;
            this.ivHead.TabStop = false;
            // 
            // tvDescription
            // 
            this.tvDescription.BackColor = System.Drawing.Color.Transparent;
            this.tvDescription.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(151)))), ((int)(((byte)(153)))));
            this.tvDescription.Location = new System.Drawing.Point(15, 181);
            this.tvDescription.Name = "tvDescription";
            this.tvDescription.Size = new System.Drawing.Size(300, 20);
            this.tvDescription.TabIndex = 20;
            this.tvDescription.Text = "想邀请";
            this.tvDescription.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tvDescription.UseMnemonic = false;
            // 
            // tvName
            // 
            this.tvName.BackColor = System.Drawing.Color.Transparent;
            this.tvName.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.tvName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.tvName.Location = new System.Drawing.Point(15, 156);
            this.tvName.Name = "tvName";
            this.tvName.Size = new System.Drawing.Size(300, 21);
            this.tvName.TabIndex = 19;
            this.tvName.Text = "Nickname";
            this.tvName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tvName.UseMnemonic = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.label1.Location = new System.Drawing.Point(18, 229);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.TabIndex = 155;
            this.label1.Text = "邀请原因:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label1.UseMnemonic = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.label2.Location = new System.Drawing.Point(18, 297);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 20);
            this.label2.TabIndex = 156;
            this.label2.Text = "受邀人(3):";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label2.UseMnemonic = false;
            // 
            // FrmInviteToGroup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(330, 485);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.tabPal);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tvReson);
            this.Controls.Add(this.ivHead);
            this.Controls.Add(this.tvDescription);
            this.Controls.Add(this.tvName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmInviteToGroup";
            this.ShowDrawIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.SubStyleMode = true;
            this.Text = "邀请详情";
            this.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.Load += new System.EventHandler(this.FrmInviteToGroup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ivHead)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BaseControls.ButtonEx btnConfirm;
        private System.Windows.Forms.AvatarViewx ivHead;
        private System.Windows.Forms.Label tvDescription;
        private System.Windows.Forms.Label tvName;
        private System.Windows.Forms.FlowLayoutPanel tabPal;
        private System.Windows.Forms.Label tvReson;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
