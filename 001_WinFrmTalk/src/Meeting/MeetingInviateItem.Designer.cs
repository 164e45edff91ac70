namespace WinFrmTalk.Meeting
{
    partial class MeetingInviateItem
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSubTitle = new System.Windows.Forms.Label();
            this.skinLine2 = new CCWin.SkinControl.SkinLine();
            this.iv_camera = new WinFrmTalk.Controls.ImageViewFrame();
            this.picAvator = new System.Windows.Forms.AvatarViewx();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.iv_camera)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAvator)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.Location = new System.Drawing.Point(70, 14);
            this.lblTitle.MaximumSize = new System.Drawing.Size(160, 21);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(43, 21);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "TItle";
            // 
            // lblSubTitle
            // 
            this.lblSubTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSubTitle.AutoEllipsis = true;
            this.lblSubTitle.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSubTitle.ForeColor = System.Drawing.Color.DimGray;
            this.lblSubTitle.Location = new System.Drawing.Point(70, 38);
            this.lblSubTitle.Name = "lblSubTitle";
            this.lblSubTitle.Size = new System.Drawing.Size(161, 19);
            this.lblSubTitle.TabIndex = 4;
            this.lblSubTitle.Text = "SubTitle";
            // 
            // skinLine2
            // 
            this.skinLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skinLine2.BackColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.skinLine2.LineColor = System.Drawing.Color.Black;
            this.skinLine2.LineHeight = 1;
            this.skinLine2.Location = new System.Drawing.Point(14, 71);
            this.skinLine2.Name = "skinLine2";
            this.skinLine2.Size = new System.Drawing.Size(252, 1);
            this.skinLine2.TabIndex = 11;
            this.skinLine2.Text = "skinLine2";
            // 
            // iv_camera
            // 
            this.iv_camera.EnterColor = System.Drawing.Color.Empty;
            this.iv_camera.FillColor = System.Drawing.Color.White;
            this.iv_camera.FrameColor = System.Drawing.Color.Gray;
            this.iv_camera.Image = WinFrmTalk.Properties.Resources.ic_meet_invate;
            this.iv_camera.IsFrame = false;
            this.iv_camera.IsRound = false;
            this.iv_camera.Location = new System.Drawing.Point(237, 21);
            this.iv_camera.Name = "iv_camera";
            this.iv_camera.Padding = new System.Windows.Forms.Padding(4);
            this.iv_camera.Size = new System.Drawing.Size(30, 30);
            this.iv_camera.TabIndex = 19;
            this.iv_camera.TabStop = false;
            // 
            // picAvator
            // 
            this.picAvator.Location = new System.Drawing.Point(14, 12);
            this.picAvator.Margin = new System.Windows.Forms.Padding(0);
            this.picAvator.Name = "picAvator";
            this.picAvator.Size = new System.Drawing.Size(48, 48);
            this.picAvator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picAvator.TabIndex = 0;
            this.picAvator.TabStop = false;
            // 
            // MeetingInviateItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.iv_camera);
            this.Controls.Add(this.skinLine2);
            this.Controls.Add(this.lblSubTitle);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picAvator);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MeetingInviateItem";
            this.Size = new System.Drawing.Size(286, 72);
            this.MouseEnter += new System.EventHandler(this.Item_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.Item_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.iv_camera)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAvator)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.AvatarViewx picAvator;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSubTitle;
        private CCWin.SkinControl.SkinLine skinLine2;
        private WinFrmTalk.Controls.ImageViewFrame iv_camera;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
