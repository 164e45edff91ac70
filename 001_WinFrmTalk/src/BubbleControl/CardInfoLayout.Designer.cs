namespace WinFrmTalk.BubbleControl
{
    partial class CardInfoLayout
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
            this.tv_tip = new System.Windows.Forms.Label();
            this.tv_line = new System.Windows.Forms.Label();
            this.tv_name = new System.Windows.Forms.Label();
            this.iv_icon = new System.Windows.Forms.AvatarViewx();
            this.tv_sub = new System.Windows.Forms.Label();
            this.tv_click = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.iv_icon)).BeginInit();
            this.SuspendLayout();
            // 
            // tv_tip
            // 
            this.tv_tip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tv_tip.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_tip.ForeColor = System.Drawing.Color.Gray;
            this.tv_tip.Location = new System.Drawing.Point(2, 68);
            this.tv_tip.Name = "tv_tip";
            this.tv_tip.Size = new System.Drawing.Size(119, 20);
            this.tv_tip.TabIndex = 0;
            this.tv_tip.Text = "请求群组通信密钥";
            this.tv_tip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tv_line
            // 
            this.tv_line.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tv_line.BackColor = System.Drawing.Color.Gainsboro;
            this.tv_line.Location = new System.Drawing.Point(0, 66);
            this.tv_line.Name = "tv_line";
            this.tv_line.Size = new System.Drawing.Size(228, 1);
            this.tv_line.TabIndex = 15;
            // 
            // tv_name
            // 
            this.tv_name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tv_name.AutoEllipsis = true;
            this.tv_name.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_name.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.tv_name.Location = new System.Drawing.Point(49, 12);
            this.tv_name.Name = "tv_name";
            this.tv_name.Size = new System.Drawing.Size(171, 41);
            this.tv_name.TabIndex = 13;
            this.tv_name.Text = "Name";
            // 
            // iv_icon
            // 
            this.iv_icon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.iv_icon.BackColor = System.Drawing.Color.Transparent;
            this.iv_icon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.iv_icon.Location = new System.Drawing.Point(5, 11);
            this.iv_icon.Name = "iv_icon";
            this.iv_icon.Size = new System.Drawing.Size(40, 40);
            this.iv_icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.iv_icon.TabIndex = 12;
            this.iv_icon.TabStop = false;
            // 
            // tv_sub
            // 
            this.tv_sub.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_sub.ForeColor = System.Drawing.Color.Gray;
            this.tv_sub.Location = new System.Drawing.Point(50, 35);
            this.tv_sub.Name = "tv_sub";
            this.tv_sub.Size = new System.Drawing.Size(166, 17);
            this.tv_sub.TabIndex = 19;
            this.tv_sub.Text = "400.0 KB";
            this.tv_sub.Visible = false;
            // 
            // tv_click
            // 
            this.tv_click.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tv_click.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_click.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(183)))), ((int)(((byte)(245)))));
            this.tv_click.Location = new System.Drawing.Point(140, 68);
            this.tv_click.Name = "tv_click";
            this.tv_click.Size = new System.Drawing.Size(83, 20);
            this.tv_click.TabIndex = 20;
            this.tv_click.Text = "点击加入";
            this.tv_click.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tv_click.Visible = false;
            // 
            // CardInfoLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tv_name);
            this.Controls.Add(this.tv_sub);
            this.Controls.Add(this.tv_line);
            this.Controls.Add(this.iv_icon);
            this.Controls.Add(this.tv_tip);
            this.Controls.Add(this.tv_click);
            this.Name = "CardInfoLayout";
            this.Size = new System.Drawing.Size(228, 86);
            ((System.ComponentModel.ISupportInitialize)(this.iv_icon)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.AvatarViewx iv_icon;
        private System.Windows.Forms.Label tv_line;
        private System.Windows.Forms.Label tv_name;
        private System.Windows.Forms.Label tv_tip;
        private System.Windows.Forms.Label tv_sub;
        private System.Windows.Forms.Label tv_click;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
