namespace WinFrmTalk.Deskpan.Items
{
    partial class PanItemTrans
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
            this.ivIcon = new System.Windows.Forms.PictureBox();
            this.tvName = new System.Windows.Forms.Label();
            this.tvState = new System.Windows.Forms.Label();
            this.btnDeletion = new System.Windows.Forms.PictureBox();
            this.btnRestore = new System.Windows.Forms.PictureBox();
            this.deskprobar1 = new Deskprobar();
            ((System.ComponentModel.ISupportInitialize)(this.ivIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeletion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRestore)).BeginInit();
            this.SuspendLayout();
            // 
            // ivIcon
            // 
            this.ivIcon.Location = new System.Drawing.Point(10, 28);
            this.ivIcon.Name = "ivIcon";
            this.ivIcon.Size = new System.Drawing.Size(24, 24);
            this.ivIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ivIcon.TabIndex = 0;
            this.ivIcon.TabStop = false;
            // 
            // tvName
            // 
            this.tvName.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvName.ForeColor = System.Drawing.Color.FromArgb(50, 50, 51);
            this.tvName.Location = new System.Drawing.Point(46, 11);
            this.tvName.Name = "tvName";
            this.tvName.Size = new System.Drawing.Size(460, 20);
            this.tvName.TabIndex = 2;
            this.tvName.Text = "label1";
            // 
            // tvState
            // 
            this.tvState.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvState.ForeColor = System.Drawing.Color.FromArgb(150, 151, 153);
            this.tvState.Location = new System.Drawing.Point(46, 47);
            this.tvState.Name = "tvState";
            this.tvState.Size = new System.Drawing.Size(460, 20);
            this.tvState.TabIndex = 3;
            this.tvState.Text = "label2";
            // 
            // btnDeletion
            // 
            this.btnDeletion.Image = global::WinFrmTalk.Properties.Resources.ic_pan_trans_del;
            this.btnDeletion.Location = new System.Drawing.Point(573, 28);
            this.btnDeletion.Name = "btnDeletion";
            this.btnDeletion.Size = new System.Drawing.Size(24, 24);
            this.btnDeletion.TabIndex = 4;
            this.btnDeletion.TabStop = false;
            this.btnDeletion.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnDeletion_MouseClick);
            // 
            // btnRestore
            // 
            this.btnRestore.Image = global::WinFrmTalk.Properties.Resources.ic_pan_trans_upload;
            this.btnRestore.Location = new System.Drawing.Point(534, 28);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(24, 24);
            this.btnRestore.TabIndex = 5;
            this.btnRestore.TabStop = false;
            this.btnRestore.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnRestore_MouseClick);
            // 
            // deskprobar1
            // 
            this.deskprobar1.BackProgressColor = System.Drawing.Color.WhiteSmoke;
            this.deskprobar1.ForeColor = System.Drawing.Color.FromArgb(49, 201, 49);
            this.deskprobar1.Location = new System.Drawing.Point(46, 38);
            this.deskprobar1.Name = "deskprobar1";
            this.deskprobar1.Progress = 30F;
            this.deskprobar1.Size = new System.Drawing.Size(470, 5);
            this.deskprobar1.TabIndex = 11;
            this.deskprobar1.Weight = 10F;
            // 
            // PanItemTrans
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.deskprobar1);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.btnDeletion);
            this.Controls.Add(this.tvState);
            this.Controls.Add(this.tvName);
            this.Controls.Add(this.ivIcon);
            this.Name = "PanItemTrans";
            this.Size = new System.Drawing.Size(600, 73);
            ((System.ComponentModel.ISupportInitialize)(this.ivIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeletion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRestore)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox ivIcon;
        private System.Windows.Forms.Label tvName;
        private System.Windows.Forms.Label tvState;
        private System.Windows.Forms.PictureBox btnDeletion;
        private System.Windows.Forms.PictureBox btnRestore;
        private Deskprobar deskprobar1;
    }
}
