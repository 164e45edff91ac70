namespace WinFrmTalk.Controls.CustomControls
{
    partial class UserSearmycollage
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
            this.lblDes = new System.Windows.Forms.Label();
            this.lblNickName = new System.Windows.Forms.Label();
            this.btnChat = new BaseControls.ButtonEx();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.picHead = new System.Windows.Forms.AvatarViewx();
            ((System.ComponentModel.ISupportInitialize)(this.picHead)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDes
            // 
            this.lblDes.AutoSize = true;
            this.lblDes.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDes.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.lblDes.Location = new System.Drawing.Point(79, 28);
            this.lblDes.Name = "lblDes";
            this.lblDes.Size = new System.Drawing.Size(43, 17);
            this.lblDes.TabIndex = 16;
            this.lblDes.Text = "label1";
            // 
            // lblNickName
            // 
            this.lblNickName.AutoSize = true;
            this.lblNickName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblNickName.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblNickName.Location = new System.Drawing.Point(79, 7);
            this.lblNickName.Name = "lblNickName";
            this.lblNickName.Size = new System.Drawing.Size(43, 17);
            this.lblNickName.TabIndex = 15;
            this.lblNickName.Text = "label1";
            // 
            // btnChat
            // 
            this.btnChat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnChat.BackColor = System.Drawing.Color.White;
            this.btnChat.EnterColor = Applicate.EnterColor;
            this.btnChat.FillColor = Applicate.BackColor;
            this.btnChat.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnChat.ForeColor = System.Drawing.Color.White;
            this.btnChat.FrameColor = Applicate.FrameColor;
            this.btnChat.Location = new System.Drawing.Point(207, 13);
            this.btnChat.Name = "btnAdd";
            this.btnChat.Raduis = 3;
            this.btnChat.Size = new System.Drawing.Size(68, 26);
            this.btnChat.TabIndex = 13;
            this.btnChat.Text = "发消息";
            this.btnChat.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnChat.MouseEnter += new System.EventHandler(this.AddGroupItem_MouseEnter);
            this.btnChat.MouseLeave += new System.EventHandler(this.btnAdd_MouseLeave);
            // 
            // picHead
            // 
            this.picHead.Location = new System.Drawing.Point(31, 7);
            this.picHead.Name = "picHead";
            this.picHead.Size = new System.Drawing.Size(38, 38);
            this.picHead.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picHead.TabIndex = 14;
            this.picHead.TabStop = false;
            // 
            // UserSearmycollage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblDes);
            this.Controls.Add(this.lblNickName);
            this.Controls.Add(this.btnChat);
            this.Controls.Add(this.picHead);
            this.Name = "UserSearmycollage";
            this.Size = new System.Drawing.Size(299, 52);
            this.MouseEnter += new System.EventHandler(this.AddGroupItem_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.btnAdd_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.picHead)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Label lblDes;
        public System.Windows.Forms.Label lblNickName;
        public BaseControls.ButtonEx btnChat;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.AvatarViewx picHead;
    }
}
