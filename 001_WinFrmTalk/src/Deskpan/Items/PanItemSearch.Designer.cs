namespace WinFrmTalk.Deskpan.Items
{
    partial class PanItemSearch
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanItemSearch));
            this.ivIcon = new System.Windows.Forms.PictureBox();
            this.tvName = new System.Windows.Forms.Label();
            this.tvState = new System.Windows.Forms.Label();
            this.btnDeletion = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ivIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeletion)).BeginInit();
            this.SuspendLayout();
            // 
            // ivIcon
            // 
            this.ivIcon.Location = new System.Drawing.Point(10, 20);
            this.ivIcon.Name = "ivIcon";
            this.ivIcon.Size = new System.Drawing.Size(24, 24);
            this.ivIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ivIcon.TabIndex = 0;
            this.ivIcon.TabStop = false;
            // 
            // tvName
            // 
            this.tvName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tvName.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvName.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.tvName.Location = new System.Drawing.Point(45, 11);
            this.tvName.Name = "tvName";
            this.tvName.Size = new System.Drawing.Size(189, 20);
            this.tvName.TabIndex = 2;
            this.tvName.Text = "label1";
            // 
            // tvState
            // 
            this.tvState.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tvState.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvState.ForeColor = System.Drawing.Color.FromArgb(150, 151, 153);
            this.tvState.Location = new System.Drawing.Point(45, 35);
            this.tvState.Name = "tvState";
            this.tvState.Size = new System.Drawing.Size(189, 20);
            this.tvState.TabIndex = 3;
            this.tvState.Text = "label2";
            // 
            // btnDeletion
            // 
            this.btnDeletion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnDeletion.Image = (System.Drawing.Image)resources.GetObject("btnDeletion.Image");
            this.btnDeletion.Location = new System.Drawing.Point(240, 22);
            this.btnDeletion.Name = "btnDeletion";
            this.btnDeletion.Size = new System.Drawing.Size(20, 20);
            this.btnDeletion.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.btnDeletion.TabIndex = 4;
            this.btnDeletion.TabStop = false;
            this.btnDeletion.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnDeletion_MouseClick);
            // 
            // PanItemSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnDeletion);
            this.Controls.Add(this.tvState);
            this.Controls.Add(this.tvName);
            this.Controls.Add(this.ivIcon);
            this.Name = "PanItemSearch";
            this.Size = new System.Drawing.Size(280, 64);
            ((System.ComponentModel.ISupportInitialize)(this.ivIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeletion)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox ivIcon;
        private System.Windows.Forms.Label tvName;
        private System.Windows.Forms.Label tvState;
        private System.Windows.Forms.PictureBox btnDeletion;
    }
}
