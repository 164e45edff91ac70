namespace WinFrmTalk.Meeting
{
    partial class FrmJoinMeet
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmJoinMeet));
            this.btnInviteFrds = new BaseControls.ButtonEx();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tv_hint = new System.Windows.Forms.Label();
            this.tv_line = new System.Windows.Forms.Label();
            this.BtnAudio = new MeetTextButton();
            this.BtnCamera = new MeetTextButton();
            this.tb_title = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnInviteFrds
            // 
            this.btnInviteFrds.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInviteFrds.EnterColor = System.Drawing.Color.FromArgb(26, 173, 25);
            this.btnInviteFrds.FillColor = System.Drawing.Color.FromArgb(49, 201, 49);
            this.btnInviteFrds.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnInviteFrds.ForeColor = System.Drawing.Color.White;
            this.btnInviteFrds.FrameColor = System.Drawing.Color.FromArgb(49, 201, 49);
            this.btnInviteFrds.Location = new System.Drawing.Point(266, 353);
            this.btnInviteFrds.Name = "btnInviteFrds";
            this.btnInviteFrds.Raduis = 3;
            this.btnInviteFrds.Size = new System.Drawing.Size(124, 40);
            this.btnInviteFrds.TabIndex = 93;
            this.btnInviteFrds.Text = "加入会议";
            this.btnInviteFrds.Click += new System.EventHandler(this.btnInviteFrds_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pictureBox1.Location = new System.Drawing.Point(29, 85);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(426, 238);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 98;
            this.pictureBox1.TabStop = false;
            // 
            // tv_hint
            // 
            this.tv_hint.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tv_hint.ForeColor = System.Drawing.Color.DarkGray;
            this.tv_hint.Location = new System.Drawing.Point(46, 42);
            this.tv_hint.Name = "tv_hint";
            this.tv_hint.Size = new System.Drawing.Size(390, 23);
            this.tv_hint.TabIndex = 99;
            this.tv_hint.Text = "请输入要加入的会议ID";
            this.tv_hint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tv_hint.Click += new System.EventHandler(this.tv_hint_Click);
            // 
            // tv_line
            // 
            this.tv_line.BackColor = System.Drawing.Color.LightGray;
            this.tv_line.Location = new System.Drawing.Point(29, 72);
            this.tv_line.Name = "tv_line";
            this.tv_line.Size = new System.Drawing.Size(426, 1);
            this.tv_line.TabIndex = 100;
            // 
            // BtnAudio
            // 
            this.BtnAudio.BackColor = System.Drawing.Color.White;
            this.BtnAudio.DrawDot = false;
            this.BtnAudio.Image = global::WinFrmTalk.Properties.Resources.ic_meet_voice0;
            this.BtnAudio.Location = new System.Drawing.Point(155, 353);
            this.BtnAudio.Margin = new System.Windows.Forms.Padding(0);
            this.BtnAudio.Name = "BtnAudio";
            this.BtnAudio.ShowMore = false;
            this.BtnAudio.Size = new System.Drawing.Size(60, 40);
            this.BtnAudio.TabIndex = 108;
            this.BtnAudio.TextDest = "麦克风";
            // 
            // BtnCamera
            // 
            this.BtnCamera.BackColor = System.Drawing.Color.White;
            this.BtnCamera.DrawDot = false;
            this.BtnCamera.Image = global::WinFrmTalk.Properties.Resources.ic_meet_camera0;
            this.BtnCamera.Location = new System.Drawing.Point(83, 353);
            this.BtnCamera.Margin = new System.Windows.Forms.Padding(0);
            this.BtnCamera.Name = "BtnCamera";
            this.BtnCamera.ShowMore = false;
            this.BtnCamera.Size = new System.Drawing.Size(60, 40);
            this.BtnCamera.TabIndex = 109;
            this.BtnCamera.TextDest = "摄像头";
            // 
            // tb_title
            // 
            this.tb_title.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_title.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tb_title.Location = new System.Drawing.Point(93, 42);
            this.tb_title.Multiline = true;
            this.tb_title.Name = "tb_title";
            this.tb_title.Size = new System.Drawing.Size(297, 21);
            this.tb_title.TabIndex = 112;
            this.tb_title.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tb_title.Visible = false;
            this.tb_title.TextChanged += new System.EventHandler(this.tb_title_TextChanged);
            // 
            // FrmJoinMeet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(490, 427);
            this.Controls.Add(this.BtnCamera);
            this.Controls.Add(this.BtnAudio);
            this.Controls.Add(this.tv_line);
            this.Controls.Add(this.tv_hint);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnInviteFrds);
            this.Controls.Add(this.tb_title);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmJoinMeet";
            this.ShowBorder = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "加入会议";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public BaseControls.ButtonEx btnInviteFrds;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label tv_hint;
        private System.Windows.Forms.Label tv_line;
        private MeetTextButton BtnAudio;
        private MeetTextButton BtnCamera;
        private System.Windows.Forms.TextBox tb_title;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
