namespace WinFrmTalk.Controls.CustomControls
{
    partial class MyLiveItem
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
            this.components = new System.ComponentModel.Container();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDetail = new System.Windows.Forms.Label();
            this.lblSplite = new System.Windows.Forms.Label();
            this.lblTimeEnd = new System.Windows.Forms.Label();
            this.picCover = new PictureBoxEx();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picCover)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblStatus.ForeColor = System.Drawing.Color.Red;
            this.lblStatus.Location = new System.Drawing.Point(226, 13);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(58, 16);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "（已结束）";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.Location = new System.Drawing.Point(106, 12);
            this.lblTitle.MaximumSize = new System.Drawing.Size(125, 19);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(74, 19);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "直播间标题";
            this.lblTitle.SizeChanged += new System.EventHandler(this.lblTitle_SizeChanged);
            // 
            // lblDetail
            // 
            this.lblDetail.AutoSize = true;
            this.lblDetail.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDetail.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.lblDetail.Location = new System.Drawing.Point(106, 38);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(261, 16);
            this.lblDetail.TabIndex = 4;
            this.lblDetail.Text = "观看 9999.9w  |  分享 9999.9w  |  礼物总额 9999.9w";
            this.lblDetail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSplite
            // 
            this.lblSplite.AutoEllipsis = true;
            this.lblSplite.BackColor = System.Drawing.Color.Gainsboro;
            this.lblSplite.Location = new System.Drawing.Point(16, 1);
            this.lblSplite.Name = "lblSplite";
            this.lblSplite.Size = new System.Drawing.Size(255, 1);
            this.lblSplite.TabIndex = 5;
            // 
            // lblTimeEnd
            // 
            this.lblTimeEnd.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTimeEnd.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.lblTimeEnd.Location = new System.Drawing.Point(106, 56);
            this.lblTimeEnd.Name = "lblTimeEnd";
            this.lblTimeEnd.Size = new System.Drawing.Size(138, 19);
            this.lblTimeEnd.TabIndex = 6;
            this.lblTimeEnd.Text = "结束  2021-07-16 19:43";
            this.lblTimeEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picCover
            // 
            this.picCover.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picCover.BorderColor = System.Drawing.Color.FromArgb(202, 202, 202);
            this.picCover.Location = new System.Drawing.Point(16, 12);
            this.picCover.Name = "picCover";
            this.picCover.ShowBorder = false;
            this.picCover.Size = new System.Drawing.Size(82, 62);
            this.picCover.TabIndex = 0;
            this.picCover.TabStop = false;
            // 
            // MyLiveItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblTimeEnd);
            this.Controls.Add(this.lblSplite);
            this.Controls.Add(this.lblDetail);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picCover);
            this.Name = "MyLiveItem";
            this.Size = new System.Drawing.Size(287, ItemHeight);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LiveHistoryItem_MouseClick);
            ((System.ComponentModel.ISupportInitialize)(this.picCover)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private PictureBoxEx picCover;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblDetail;
        private System.Windows.Forms.Label lblSplite;
        private System.Windows.Forms.Label lblTimeEnd;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
