namespace WinFrmTalk.BubbleControl
{
    partial class RoomNoticeLayout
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
            this.lblDetail = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblContent = new RichTextBoxLinks.RichTextBoxEx();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.lblTitle.Image = global::WinFrmTalk.Properties.Resources.notice_bubble;
            this.lblTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.Location = new System.Drawing.Point(2, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(82, 26);
            this.lblTitle.TabIndex = 15;
            this.lblTitle.Text = "群公告";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDetail
            // 
            this.lblDetail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDetail.AutoSize = true;
            this.lblDetail.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.lblDetail.Location = new System.Drawing.Point(82, 165);
            this.lblDetail.Name = "lblDetail";
            this.lblDetail.Size = new System.Drawing.Size(53, 12);
            this.lblDetail.TabIndex = 17;
            this.lblDetail.Text = "查看详情";
            // 
            // lblLine
            // 
            this.lblLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLine.BackColor = System.Drawing.Color.FromArgb(230, 232, 238);
            this.lblLine.Location = new System.Drawing.Point(0, 150);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(220, 1);
            this.lblLine.TabIndex = 19;
            // 
            // lblContent
            // 
            this.lblContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblContent.BackColor = System.Drawing.Color.White;
            this.lblContent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblContent.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblContent.DetectUrls = false;
            this.lblContent.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblContent.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.lblContent.Location = new System.Drawing.Point(0, 34);
            this.lblContent.Name = "lblContent";
            this.lblContent.ReadOnly = true;
            this.lblContent.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblContent.Size = new System.Drawing.Size(220, 112);
            this.lblContent.TabIndex = 16;
            this.lblContent.Text = "";
            // 
            // RoomNoticeLayout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblLine);
            this.Controls.Add(this.lblDetail);
            this.Controls.Add(this.lblContent);
            this.Controls.Add(this.lblTitle);
            this.Name = "RoomNoticeLayout";
            this.Size = new System.Drawing.Size(220, 190);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitle;
        private RichTextBoxLinks.RichTextBoxEx lblContent;
        private System.Windows.Forms.Label lblDetail;
        private System.Windows.Forms.Label lblLine;
    }
}
