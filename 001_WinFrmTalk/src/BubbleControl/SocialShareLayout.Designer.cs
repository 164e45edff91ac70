namespace WinFrmTalk.BubbleControl
{
    partial class SocialShareLayout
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
            this.panInfo = new System.Windows.Forms.Panel();
            this.lbltip = new System.Windows.Forms.Label();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.lab_lineSilver = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // panInfo
            // 
            this.panInfo.BackColor = System.Drawing.Color.Transparent;
            this.panInfo.Controls.Add(this.lbltip);
            this.panInfo.Controls.Add(this.picIcon);
            this.panInfo.Controls.Add(this.lblSource);
            this.panInfo.Controls.Add(this.lab_lineSilver);
            this.panInfo.Controls.Add(this.lblTitle);
            this.panInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panInfo.Location = new System.Drawing.Point(0, 0);
            this.panInfo.Name = "panInfo";
            this.panInfo.Size = new System.Drawing.Size(230, 80);
            this.panInfo.TabIndex = 15;
            // 
            // lbltip
            // 
            this.lbltip.AutoSize = true;
            this.lbltip.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lbltip.Location = new System.Drawing.Point(5, 7);
            this.lbltip.Name = "lbltip";
            this.lbltip.Size = new System.Drawing.Size(50, 20);
            this.lbltip.TabIndex = 19;
            this.lbltip.Text = "label1";
            this.lbltip.Visible = false;
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(185, 10);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(38, 38);
            this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picIcon.TabIndex = 18;
            this.picIcon.TabStop = false;
            // 
            // lblSource
            // 
            this.lblSource.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSource.ForeColor = System.Drawing.Color.Gray;
            this.lblSource.Location = new System.Drawing.Point(5, 61);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(50, 14);
            this.lblSource.TabIndex = 0;
            this.lblSource.Text = "社交圈";
            // 
            // lab_lineSilver
            // 
            this.lab_lineSilver.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lab_lineSilver.BackColor = System.Drawing.Color.Gainsboro;
            this.lab_lineSilver.Location = new System.Drawing.Point(0, 57);
            this.lab_lineSilver.Name = "lab_lineSilver";
            this.lab_lineSilver.Size = new System.Drawing.Size(230, 1);
            this.lab_lineSilver.TabIndex = 15;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.Location = new System.Drawing.Point(5, 7);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(165, 41);
            this.lblTitle.TabIndex = 13;
            this.lblTitle.Text = "13493b27dfce.amr";
            // 
            // SocialShareLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panInfo);
            this.Name = "InfoSharePanel";
            this.Size = new System.Drawing.Size(230, 80);
            this.panInfo.ResumeLayout(false);
            this.panInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panInfo;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Label lab_lineSilver;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lbltip;
    }
}
