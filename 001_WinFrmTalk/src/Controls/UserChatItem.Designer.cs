namespace WinFrmTalk.Controls
{
    partial class UserChatItem
    {
        private System.ComponentModel.IContainer components;
        private CCWin.SkinControl.SkinLine skinLine1;
        public System.Windows.Forms.Label lblDateTime;
        public System.Windows.Forms.AvatarViewx pboxHead;
        public System.Windows.Forms.Label lblName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.skinLine1 = new CCWin.SkinControl.SkinLine();
            this.lblDateTime = new System.Windows.Forms.Label();
            this.pboxHead = new System.Windows.Forms.AvatarViewx();
            this.lblName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pboxHead)).BeginInit();
            this.SuspendLayout();
            // 
            // skinLine1
            // 
            this.skinLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.skinLine1.BackColor = System.Drawing.Color.FromArgb(236, 236, 236);
            this.skinLine1.LineColor = System.Drawing.Color.Black;
            this.skinLine1.LineHeight = 1;
            this.skinLine1.Location = new System.Drawing.Point(57, 70);
            this.skinLine1.Name = "skinLine1";
            this.skinLine1.Size = new System.Drawing.Size(495, 1);
            this.skinLine1.TabIndex = 27;
            this.skinLine1.Text = "skinLine1";
            // 
            // lblDateTime
            // 
            this.lblDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDateTime.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDateTime.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.lblDateTime.Location = new System.Drawing.Point(463, 11);
            this.lblDateTime.Name = "lblDateTime";
            this.lblDateTime.Size = new System.Drawing.Size(95, 17);
            this.lblDateTime.TabIndex = 24;
            this.lblDateTime.Text = "2019/11/11";
            this.lblDateTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pboxHead
            // 
            this.pboxHead.Location = new System.Drawing.Point(7, 11);
            this.pboxHead.Name = "pboxHead";
            this.pboxHead.Size = new System.Drawing.Size(35, 35);
            this.pboxHead.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pboxHead.TabIndex = 26;
            this.pboxHead.TabStop = false;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.lblName.Location = new System.Drawing.Point(57, 10);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(49, 20);
            this.lblName.TabIndex = 25;
            this.lblName.Text = "Name";
            // 
            // UserChatItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.skinLine1);
            this.Controls.Add(this.lblDateTime);
            this.Controls.Add(this.pboxHead);
            this.Controls.Add(this.lblName);
            this.Name = "UserChatItem";
            this.Size = new System.Drawing.Size(564, 80);
            ((System.ComponentModel.ISupportInitialize)(this.pboxHead)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
