namespace WinFrmTalk.Meeting
{
    partial class MeetingListItem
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSubTitle = new System.Windows.Forms.Label();
            this.skinLine2 = new CCWin.SkinControl.SkinLine();
            this.picAvator = new System.Windows.Forms.PictureBox();
            this.tvDetail = new System.Windows.Forms.Label();
            this.ivNext = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picAvator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivNext)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.lblTitle.Location = new System.Drawing.Point(16, 14);
            this.lblTitle.MaximumSize = new System.Drawing.Size(400, 21);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(38, 20);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "TItle";
            this.lblTitle.SizeChanged += new System.EventHandler(this.lblTitle_SizeChanged);
            // 
            // lblSubTitle
            // 
            this.lblSubTitle.AutoSize = true;
            this.lblSubTitle.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSubTitle.ForeColor = System.Drawing.Color.FromArgb(150, 151, 153);
            this.lblSubTitle.Location = new System.Drawing.Point(16, 40);
            this.lblSubTitle.Name = "lblSubTitle";
            this.lblSubTitle.Size = new System.Drawing.Size(54, 17);
            this.lblSubTitle.TabIndex = 4;
            this.lblSubTitle.Text = "SubTitle";
            // 
            // skinLine2
            // 
            this.skinLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skinLine2.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.skinLine2.LineColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.skinLine2.LineHeight = 1;
            this.skinLine2.Location = new System.Drawing.Point(20, 71);
            this.skinLine2.Name = "skinLine2";
            this.skinLine2.Size = new System.Drawing.Size(470, 1);
            this.skinLine2.TabIndex = 11;
            this.skinLine2.Text = "skinLine2";
            // 
            // picAvator
            // 
            this.picAvator.Image = WinFrmTalk.Properties.Resources.ic_meet_item_video;
            this.picAvator.Location = new System.Drawing.Point(56, 16);
            this.picAvator.Margin = new System.Windows.Forms.Padding(0);
            this.picAvator.Name = "picAvator";
            this.picAvator.Size = new System.Drawing.Size(16, 16);
            this.picAvator.TabIndex = 0;
            this.picAvator.TabStop = false;
            // 
            // tvDetail
            // 
            this.tvDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tvDetail.AutoSize = true;
            this.tvDetail.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvDetail.ForeColor = System.Drawing.Color.FromArgb(150, 151, 153);
            this.tvDetail.Location = new System.Drawing.Point(452, 16);
            this.tvDetail.Name = "tvDetail";
            this.tvDetail.Size = new System.Drawing.Size(32, 17);
            this.tvDetail.TabIndex = 12;
            this.tvDetail.Text = "详情";
            // 
            // ivNext
            // 
            this.ivNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ivNext.Image = WinFrmTalk.Properties.Resources.Left_row;
            this.ivNext.Location = new System.Drawing.Point(484, 20);
            this.ivNext.Name = "ivNext";
            this.ivNext.Size = new System.Drawing.Size(10, 10);
            this.ivNext.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ivNext.TabIndex = 116;
            this.ivNext.TabStop = false;
            // 
            // MeetingListItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.ivNext);
            this.Controls.Add(this.picAvator);
            this.Controls.Add(this.tvDetail);
            this.Controls.Add(this.skinLine2);
            this.Controls.Add(this.lblSubTitle);
            this.Controls.Add(this.lblTitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MeetingListItem";
            this.Size = new System.Drawing.Size(519, 72);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MeetingListItem_MouseClick);
            ((System.ComponentModel.ISupportInitialize)(this.picAvator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivNext)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox picAvator;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSubTitle;
        private CCWin.SkinControl.SkinLine skinLine2;
        private System.Windows.Forms.Label tvDetail;
        public System.Windows.Forms.PictureBox ivNext;
    }
}
