namespace WinFrmTalk.View
{
    partial class FrmRedpackageDetail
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRedpackageDetail));
            this.btnOpen = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.AvatarViewx();
            this.tvFrom = new System.Windows.Forms.Label();
            this.tvDescription = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOpen
            // 
            this.btnOpen.BackColor = System.Drawing.Color.Transparent;
            this.btnOpen.Location = new System.Drawing.Point(82, 68);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(76, 73);
            this.btnOpen.TabIndex = 3;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Location = new System.Drawing.Point(60, 182);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(22, 22);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // tvFrom
            // 
            this.tvFrom.AutoSize = true;
            this.tvFrom.BackColor = System.Drawing.Color.Transparent;
            this.tvFrom.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvFrom.ForeColor = System.Drawing.Color.FromArgb(237, 197, 119);
            this.tvFrom.Location = new System.Drawing.Point(85, 182);
            this.tvFrom.MaximumSize = new System.Drawing.Size(200, 23);
            this.tvFrom.Name = "tvFrom";
            this.tvFrom.Size = new System.Drawing.Size(107, 20);
            this.tvFrom.TabIndex = 6;
            this.tvFrom.Text = "小明发出的红包";
            // 
            // tvDescription
            // 
            this.tvDescription.AutoEllipsis = true;
            this.tvDescription.BackColor = System.Drawing.Color.Transparent;
            this.tvDescription.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvDescription.ForeColor = System.Drawing.Color.FromArgb(237, 197, 119);
            this.tvDescription.Location = new System.Drawing.Point(0, 214);
            this.tvDescription.Name = "tvDescription";
            this.tvDescription.Size = new System.Drawing.Size(240, 26);
            this.tvDescription.TabIndex = 7;
            this.tvDescription.Text = "恭喜发财，大吉大利";
            this.tvDescription.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FrmRedpackageDetail
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(217, 42, 47);
            this.BackgroundImage = global::WinFrmTalk.Properties.Resources.ic_redpackage_detail_bg;
            this.ClientSize = new System.Drawing.Size(240, 420);
            this.Controls.Add(this.tvDescription);
            this.Controls.Add(this.tvFrom);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnOpen);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRedpackageDetail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "领取详情";
            this.TitleNeed = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label btnOpen;
        private System.Windows.Forms.AvatarViewx pictureBox1;
        private System.Windows.Forms.Label tvFrom;
        private System.Windows.Forms.Label tvDescription;
    }
}
