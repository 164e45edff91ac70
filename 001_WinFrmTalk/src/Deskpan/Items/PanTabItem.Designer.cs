namespace WinFrmTalk.Deskpan.Items
{
    partial class PanTabItem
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
            this.buttonEx1 = new WinFrmTalk.Controls.RoundPanel();
            this.tvPoint = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonEx1
            // 
            this.buttonEx1.Controls.Add(this.tvPoint);
            this.buttonEx1.Controls.Add(this.label4);
            this.buttonEx1.Controls.Add(this.pictureBox1);
            this.buttonEx1.FillColor = System.Drawing.Color.White;
            this.buttonEx1.FrameColor = System.Drawing.Color.White;
            this.buttonEx1.Location = new System.Drawing.Point(0, 0);
            this.buttonEx1.Name = "buttonEx1";
            this.buttonEx1.Raduis = 6;
            this.buttonEx1.Size = new System.Drawing.Size(180, 36);
            this.buttonEx1.TabIndex = 6;
            // 
            // tvPoint
            // 
            this.tvPoint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.tvPoint.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvPoint.ForeColor = System.Drawing.Color.White;
            this.tvPoint.Location = new System.Drawing.Point(156, 9);
            this.tvPoint.Name = "tvPoint";
            this.tvPoint.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.tvPoint.Size = new System.Drawing.Size(18, 18);
            this.tvPoint.TabIndex = 8;
            this.tvPoint.Text = "11";
            this.tvPoint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tvPoint.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.label4.Location = new System.Drawing.Point(36, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 20);
            this.label4.TabIndex = 7;
            this.label4.Text = "文件";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Location = new System.Drawing.Point(8, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // PanTabItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonEx1);
            this.Name = "PanTabItem";
            this.Size = new System.Drawing.Size(180, 36);
            this.buttonEx1.ResumeLayout(false);
            this.buttonEx1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private WinFrmTalk.Controls.RoundPanel buttonEx1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label tvPoint;
    }
}
