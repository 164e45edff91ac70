namespace WinFrmTalk.BubbleControl
{
    partial class RedpackageLayout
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
            this.tv_name = new System.Windows.Forms.Label();
            this.tv_sub = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // tv_name
            // 
            this.tv_name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tv_name.AutoEllipsis = true;
            this.tv_name.BackColor = System.Drawing.Color.Transparent;
            this.tv_name.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_name.ForeColor = System.Drawing.Color.White;
            this.tv_name.Location = new System.Drawing.Point(50, 9);
            this.tv_name.Name = "tv_name";
            this.tv_name.Size = new System.Drawing.Size(180, 23);
            this.tv_name.TabIndex = 13;
            this.tv_name.Text = "感恩遇见大家";
            this.tv_name.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tv_sub
            // 
            this.tv_sub.BackColor = System.Drawing.Color.Transparent;
            this.tv_sub.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_sub.ForeColor = System.Drawing.Color.White;
            this.tv_sub.Location = new System.Drawing.Point(50, 32);
            this.tv_sub.Name = "tv_sub";
            this.tv_sub.Size = new System.Drawing.Size(180, 17);
            this.tv_sub.TabIndex = 19;
            this.tv_sub.Text = "口令红包";
            this.tv_sub.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // RedpackageLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::WinFrmTalk.Properties.Resources.ic_red_package_bg11;
            this.Controls.Add(this.tv_name);
            this.Controls.Add(this.tv_sub);
            this.Name = "RedpackageLayout";
            this.Size = new System.Drawing.Size(232, 85);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label tv_name;
        private System.Windows.Forms.Label tv_sub;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
