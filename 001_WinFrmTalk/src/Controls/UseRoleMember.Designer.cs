namespace WinFrmTalk.Controls
{
    partial class UseRoleMember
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
            this.lab_name = new System.Windows.Forms.Label();
            this.pic_head = new System.Windows.Forms.AvatarViewx();
            this.picrole = new ImageViewx();
            ((System.ComponentModel.ISupportInitialize)(this.pic_head)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picrole)).BeginInit();
            this.SuspendLayout();
            // 
            // lab_name
            // 
            this.lab_name.AutoEllipsis = true;
            this.lab_name.BackColor = System.Drawing.Color.Transparent;
            this.lab_name.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lab_name.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_name.Location = new System.Drawing.Point(71, 15);
            this.lab_name.Name = "lab_name";
            this.lab_name.Size = new System.Drawing.Size(160, 17);
            this.lab_name.TabIndex = 3;
            this.lab_name.Text = "NULL";
            this.lab_name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pic_head
            // 
            this.pic_head.BackColor = System.Drawing.Color.Transparent;
            this.pic_head.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pic_head.Location = new System.Drawing.Point(29, 7);
            this.pic_head.Name = "pic_head";
            this.pic_head.Size = new System.Drawing.Size(32, 32);
            this.pic_head.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_head.TabIndex = 2;
            this.pic_head.TabStop = false;
            // 
            // picrole
            // 
            this.picrole.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picrole.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picrole.isRound = false;
            this.picrole.Location = new System.Drawing.Point(241, 8);
            this.picrole.MTextFont = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.picrole.Name = "picrole";
            this.picrole.Size = new System.Drawing.Size(30, 30);
            this.picrole.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picrole.TabIndex = 4;
            this.picrole.TabStop = false;
            this.picrole.UnreadCount = 0;
            this.picrole.UnreadMargin = 0;
            this.picrole.UnreadSize = 20;
            // 
            // UseRoleMember
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.picrole);
            this.Controls.Add(this.lab_name);
            this.Controls.Add(this.pic_head);
            this.Name = "UseRoleMember";
            this.Size = new System.Drawing.Size(304, 46);
            ((System.ComponentModel.ISupportInitialize)(this.pic_head)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picrole)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.AvatarViewx pic_head;
        private System.Windows.Forms.Label lab_name;
        private ImageViewx picrole;
    }
}
