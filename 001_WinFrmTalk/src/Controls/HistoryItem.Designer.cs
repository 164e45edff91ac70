namespace WinFrmTalk.Controls
{
    partial class HistoryItem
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
            this.skinLine1 = new CCWin.SkinControl.SkinLine();
            this.tv_time = new System.Windows.Forms.Label();
            this.iv_head = new System.Windows.Forms.AvatarViewx();
            this.tv_name = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.iv_head)).BeginInit();
            this.SuspendLayout();
            // 
            // skinLine1
            // 
            this.skinLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skinLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.skinLine1.LineColor = System.Drawing.Color.Black;
            this.skinLine1.LineHeight = 1;
            this.skinLine1.Location = new System.Drawing.Point(57, 70);
            this.skinLine1.Name = "skinLine1";
            this.skinLine1.Size = new System.Drawing.Size(369, 1);
            this.skinLine1.TabIndex = 27;
            this.skinLine1.Text = "skinLine1";
            // 
            // tv_time
            // 
            this.tv_time.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tv_time.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_time.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.tv_time.Location = new System.Drawing.Point(337, 11);
            this.tv_time.Name = "tv_time";
            this.tv_time.Size = new System.Drawing.Size(95, 17);
            this.tv_time.TabIndex = 24;
            this.tv_time.Text = "2019/11/11";
            this.tv_time.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // iv_head
            // 
            this.iv_head.Location = new System.Drawing.Point(10, 10);
            this.iv_head.Name = "iv_head";
            this.iv_head.Size = new System.Drawing.Size(35, 35);
            this.iv_head.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.iv_head.TabIndex = 26;
            this.iv_head.TabStop = false;
            // 
            // tv_name
            // 
            this.tv_name.AutoEllipsis = true;
            this.tv_name.BackColor = System.Drawing.Color.Transparent;
            this.tv_name.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_name.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.tv_name.Location = new System.Drawing.Point(56, 10);
            this.tv_name.Name = "tv_name";
            this.tv_name.Size = new System.Drawing.Size(180, 20);
            this.tv_name.TabIndex = 25;
            this.tv_name.Text = "Name";
            // 
            // HistoryItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.skinLine1);
            this.Controls.Add(this.tv_time);
            this.Controls.Add(this.iv_head);
            this.Controls.Add(this.tv_name);
            this.Name = "HistoryBubbleItem";
            this.Size = new System.Drawing.Size(438, 80);
            ((System.ComponentModel.ISupportInitialize)(this.iv_head)).EndInit();
            this.ResumeLayout(false);
        }

        private CCWin.SkinControl.SkinLine skinLine1;
        public System.Windows.Forms.Label tv_time;
        public System.Windows.Forms.AvatarViewx iv_head;
        public System.Windows.Forms.Label tv_name;
    }
}
