namespace WinFrmTalk.Controls
{
    partial class UserMembersinfo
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
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.picRole = new System.Windows.Forms.PictureBox();
            this.pichend = new System.Windows.Forms.AvatarViewx();
            this.lblNickname = new RichTextBoxLinks.RichTextBoxEx();
            this.lblLsttalktime = new RichTextBoxLinks.RichTextBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.picRole)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pichend)).BeginInit();
            this.SuspendLayout();
            // 
            // picRole
            // 
            this.picRole.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picRole.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picRole.Location = new System.Drawing.Point(409, 9);
            this.picRole.Name = "picRole";
            this.picRole.Size = new System.Drawing.Size(30, 30);
            this.picRole.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picRole.TabIndex = 4;
            this.picRole.TabStop = false;
            // 
            // pichend
            // 
            this.pichend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pichend.ErrorImage = null;
            this.pichend.InitialImage = null;
            this.pichend.Location = new System.Drawing.Point(45, 8);
            this.pichend.Name = "pichend";
            this.pichend.Size = new System.Drawing.Size(32, 32);
            this.pichend.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pichend.TabIndex = 0;
            this.pichend.TabStop = false;
            this.pichend.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Avator_MouseClick);
            // 
            // lblNickname
            // 
            this.lblNickname.BackColor = System.Drawing.Color.White;
            this.lblNickname.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblNickname.DetectUrls = false;
            this.lblNickname.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblNickname.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblNickname.Location = new System.Drawing.Point(88, 13);
            this.lblNickname.Name = "lblNickname";
            this.lblNickname.ReadOnly = true;
            this.lblNickname.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblNickname.Size = new System.Drawing.Size(136, 19);
            this.lblNickname.TabIndex = 5;
            this.lblNickname.Text = "";
            // 
            // lblLsttalktime
            // 
            this.lblLsttalktime.BackColor = System.Drawing.Color.White;
            this.lblLsttalktime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblLsttalktime.DetectUrls = false;
            this.lblLsttalktime.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblLsttalktime.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.lblLsttalktime.Location = new System.Drawing.Point(230, 14);
            this.lblLsttalktime.Name = "lblLsttalktime";
            this.lblLsttalktime.ReadOnly = true;
            this.lblLsttalktime.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.lblLsttalktime.Size = new System.Drawing.Size(74, 17);
            this.lblLsttalktime.TabIndex = 6;
            this.lblLsttalktime.Text = "";
            // 
            // UserMembersinfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblLsttalktime);
            this.Controls.Add(this.lblNickname);
            this.Controls.Add(this.picRole);
            this.Controls.Add(this.pichend);
            this.Name = "UserMembersinfo";
            this.Size = new System.Drawing.Size(493, 48);
            this.MouseEnter += new System.EventHandler(this.FriendItem_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.FriendItem_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.picRole)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pichend)).EndInit();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.PictureBox picRole;
        private System.Windows.Forms.ToolTip toolTip1;
        private RichTextBoxLinks.RichTextBoxEx lblNickname;
        private RichTextBoxLinks.RichTextBoxEx lblLsttalktime;
        private System.Windows.Forms.AvatarViewx pichend;
    }
}
