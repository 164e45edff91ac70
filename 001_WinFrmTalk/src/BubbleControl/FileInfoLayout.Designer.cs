namespace WinFrmTalk.BubbleControl
{
    partial class FileInfoLayout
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
            this.tv_speed = new System.Windows.Forms.Label();
            this.tv_progress = new System.Windows.Forms.Label();
            this.tv_tip = new System.Windows.Forms.Label();
            this.lab_line = new System.Windows.Forms.Label();
            this.tv_size = new System.Windows.Forms.Label();
            this.tv_name = new System.Windows.Forms.Label();
            this.iv_icon = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.iv_icon)).BeginInit();
            this.SuspendLayout();
            // 
            // tv_speed
            // 
            this.tv_speed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tv_speed.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_speed.ForeColor = System.Drawing.Color.Gray;
            this.tv_speed.Location = new System.Drawing.Point(128, 69);
            this.tv_speed.Name = "tv_speed";
            this.tv_speed.Size = new System.Drawing.Size(99, 20);
            this.tv_speed.TabIndex = 18;
            this.tv_speed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tv_progress
            // 
            this.tv_progress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tv_progress.BackColor = System.Drawing.Color.Lime;
            this.tv_progress.Location = new System.Drawing.Point(0, 66);
            this.tv_progress.Name = "tv_progress";
            this.tv_progress.Size = new System.Drawing.Size(123, 2);
            this.tv_progress.TabIndex = 17;
            // 
            // tv_tip
            // 
            this.tv_tip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tv_tip.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_tip.ForeColor = System.Drawing.Color.Gray;
            this.tv_tip.Location = new System.Drawing.Point(2, 69);
            this.tv_tip.Name = "tv_tip";
            this.tv_tip.Size = new System.Drawing.Size(80, 20);
            this.tv_tip.TabIndex = 0;
            this.tv_tip.Text = "文件";
            this.tv_tip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lab_line
            // 
            this.lab_line.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lab_line.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lab_line.Location = new System.Drawing.Point(0, 67);
            this.lab_line.Name = "lab_line";
            this.lab_line.Size = new System.Drawing.Size(228, 1);
            this.lab_line.TabIndex = 15;
            // 
            // tv_size
            // 
            this.tv_size.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_size.ForeColor = System.Drawing.Color.Gray;
            this.tv_size.Location = new System.Drawing.Point(2, 29);
            this.tv_size.Name = "tv_size";
            this.tv_size.Size = new System.Drawing.Size(121, 17);
            this.tv_size.TabIndex = 14;
            this.tv_size.Text = "400.0 KB";
            // 
            // tv_name
            // 
            this.tv_name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tv_name.AutoEllipsis = true;
            this.tv_name.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_name.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.tv_name.Location = new System.Drawing.Point(0, 5);
            this.tv_name.Name = "tv_name";
            this.tv_name.Size = new System.Drawing.Size(171, 23);
            this.tv_name.TabIndex = 13;
            this.tv_name.Text = "1349f14ff0c3b27dfce.amr";
            this.toolTip1.SetToolTip(this.tv_name, "1");
            // 
            // iv_icon
            // 
            this.iv_icon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.iv_icon.BackColor = System.Drawing.Color.Transparent;
            this.iv_icon.Location = new System.Drawing.Point(177, 10);
            this.iv_icon.Name = "iv_icon";
            this.iv_icon.Size = new System.Drawing.Size(40, 40);
            this.iv_icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.iv_icon.TabIndex = 12;
            this.iv_icon.TabStop = false;
            // 
            // FileInfoLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tv_progress);
            this.Controls.Add(this.tv_name);
            this.Controls.Add(this.lab_line);
            this.Controls.Add(this.tv_size);
            this.Controls.Add(this.iv_icon);
            this.Controls.Add(this.tv_tip);
            this.Controls.Add(this.tv_speed);
            this.Name = "FileInfoLayout";
            this.Size = new System.Drawing.Size(228, 86);
            ((System.ComponentModel.ISupportInitialize)(this.iv_icon)).EndInit();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.PictureBox iv_icon;
        public System.Windows.Forms.Label tv_size;
        public System.Windows.Forms.Label tv_progress;
        public System.Windows.Forms.Label lab_line;
        private System.Windows.Forms.Label tv_name;
        public System.Windows.Forms.Label tv_tip;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label tv_speed;
    }
}
