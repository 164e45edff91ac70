namespace WinFrmTalk.Meeting
{
    partial class FrmMeetMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMeetMain));
            this.tvMeetTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.MeetCoreLayout = new WinFrmTalk.Meeting.MeetCoreView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.line_top = new System.Windows.Forms.Label();
            this.line_right = new System.Windows.Forms.Label();
            this.MemberListLayout = new WinFrmTalk.Meeting.MeetMemberListLayout();
            this.ChatsListLayout = new WinFrmTalk.Meeting.MeetChatsListLayout();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BtnMember = new WinFrmTalk.Meeting.MeetTextButton();
            this.BtnChat = new WinFrmTalk.Meeting.MeetTextButton();
            this.BtnAudio = new WinFrmTalk.Meeting.MeetTextButton();
            this.BtnCamera = new WinFrmTalk.Meeting.MeetTextButton();
            this.BtnClose = new WinFrmTalk.Meeting.MeetTextButton();
            this.line_bottom = new System.Windows.Forms.Label();
            this.btnShare = new System.Windows.Forms.PictureBox();
            this.tvTime = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnShare)).BeginInit();
            this.SuspendLayout();
            // 
            // tvMeetTitle
            // 
            this.tvMeetTitle.AutoSize = true;
            this.tvMeetTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvMeetTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(148)))), ((int)(((byte)(158)))));
            this.tvMeetTitle.Location = new System.Drawing.Point(7, 7);
            this.tvMeetTitle.Name = "tvMeetTitle";
            this.tvMeetTitle.Size = new System.Drawing.Size(65, 20);
            this.tvMeetTitle.TabIndex = 88;
            this.tvMeetTitle.Text = "会议描述";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(224)))), ((int)(((byte)(227)))));
            this.panel1.Controls.Add(this.MeetCoreLayout);
            this.panel1.Location = new System.Drawing.Point(0, 34);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(738, 631);
            this.panel1.TabIndex = 98;
            // 
            // MeetCoreLayout
            // 
            this.MeetCoreLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MeetCoreLayout.BackColor = System.Drawing.Color.Black;
            this.MeetCoreLayout.Location = new System.Drawing.Point(0, 40);
            this.MeetCoreLayout.Name = "MeetCoreLayout";
            this.MeetCoreLayout.Size = new System.Drawing.Size(738, 550);
            this.MeetCoreLayout.Status = WinFrmTalk.Meeting.MeetStatus.init;
            this.MeetCoreLayout.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.line_top);
            this.panel3.Controls.Add(this.line_right);
            this.panel3.Controls.Add(this.MemberListLayout);
            this.panel3.Controls.Add(this.ChatsListLayout);
            this.panel3.Location = new System.Drawing.Point(738, 34);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(286, 690);
            this.panel3.TabIndex = 105;
            // 
            // line_top
            // 
            this.line_top.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.line_top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(224)))), ((int)(((byte)(227)))));
            this.line_top.Location = new System.Drawing.Point(0, 0);
            this.line_top.Name = "line_top";
            this.line_top.Size = new System.Drawing.Size(286, 1);
            this.line_top.TabIndex = 105;
            this.line_top.Text = "label1";
            // 
            // line_right
            // 
            this.line_right.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.line_right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(224)))), ((int)(((byte)(227)))));
            this.line_right.Location = new System.Drawing.Point(0, 0);
            this.line_right.Name = "line_right";
            this.line_right.Size = new System.Drawing.Size(1, 690);
            this.line_right.TabIndex = 104;
            this.line_right.Text = "label1tetete";
            // 
            // MemberListLayout
            // 
            this.MemberListLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MemberListLayout.BackColor = System.Drawing.Color.White;
            this.MemberListLayout.Location = new System.Drawing.Point(0, 0);
            this.MemberListLayout.Margin = new System.Windows.Forms.Padding(0);
            this.MemberListLayout.Name = "MemberListLayout";
            this.MemberListLayout.ShowManager = true;
            this.MemberListLayout.Size = new System.Drawing.Size(286, 690);
            this.MemberListLayout.TabIndex = 107;
            // 
            // ChatsListLayout
            // 
            this.ChatsListLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ChatsListLayout.BackColor = System.Drawing.Color.White;
            this.ChatsListLayout.Location = new System.Drawing.Point(0, 0);
            this.ChatsListLayout.Margin = new System.Windows.Forms.Padding(0);
            this.ChatsListLayout.Name = "ChatsListLayout";
            this.ChatsListLayout.Size = new System.Drawing.Size(286, 690);
            this.ChatsListLayout.TabIndex = 106;
            this.ChatsListLayout.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.BtnMember);
            this.panel2.Controls.Add(this.BtnChat);
            this.panel2.Controls.Add(this.BtnAudio);
            this.panel2.Controls.Add(this.BtnCamera);
            this.panel2.Controls.Add(this.BtnClose);
            this.panel2.Controls.Add(this.line_bottom);
            this.panel2.Location = new System.Drawing.Point(0, 663);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(738, 61);
            this.panel2.TabIndex = 99;
            // 
            // BtnMember
            // 
            this.BtnMember.BackColor = System.Drawing.Color.White;
            this.BtnMember.DrawDot = false;
            this.BtnMember.Image = global::WinFrmTalk.Properties.Resources.ic_meet_members;
            this.BtnMember.Location = new System.Drawing.Point(387, 8);
            this.BtnMember.Margin = new System.Windows.Forms.Padding(0);
            this.BtnMember.Name = "BtnMember";
            this.BtnMember.ShowMore = false;
            this.BtnMember.Size = new System.Drawing.Size(70, 46);
            this.BtnMember.TabIndex = 109;
            this.BtnMember.TextDest = "参会人";
            this.BtnMember.Click += new System.EventHandler(this.BtnMember_Click);
            // 
            // BtnChat
            // 
            this.BtnChat.BackColor = System.Drawing.Color.White;
            this.BtnChat.DrawDot = false;
            this.BtnChat.Image = global::WinFrmTalk.Properties.Resources.ic_meet_chats;
            this.BtnChat.Location = new System.Drawing.Point(324, 8);
            this.BtnChat.Margin = new System.Windows.Forms.Padding(0);
            this.BtnChat.Name = "BtnChat";
            this.BtnChat.ShowMore = false;
            this.BtnChat.Size = new System.Drawing.Size(60, 46);
            this.BtnChat.TabIndex = 108;
            this.BtnChat.TextDest = "聊天";
            this.BtnChat.Click += new System.EventHandler(this.BtnChat_Click);
            // 
            // BtnAudio
            // 
            this.BtnAudio.BackColor = System.Drawing.Color.White;
            this.BtnAudio.DrawDot = false;
            this.BtnAudio.Image = global::WinFrmTalk.Properties.Resources.ic_meet_voice0;
            this.BtnAudio.Location = new System.Drawing.Point(72, 8);
            this.BtnAudio.Margin = new System.Windows.Forms.Padding(0);
            this.BtnAudio.Name = "BtnAudio";
            this.BtnAudio.ShowMore = false;
            this.BtnAudio.Size = new System.Drawing.Size(60, 46);
            this.BtnAudio.TabIndex = 107;
            this.BtnAudio.TextDest = "麦克风";
            this.BtnAudio.Click += new System.EventHandler(this.BtnAudio_Click);
            // 
            // BtnCamera
            // 
            this.BtnCamera.BackColor = System.Drawing.Color.White;
            this.BtnCamera.DrawDot = false;
            this.BtnCamera.Image = global::WinFrmTalk.Properties.Resources.ic_meet_camera0;
            this.BtnCamera.Location = new System.Drawing.Point(8, 8);
            this.BtnCamera.Margin = new System.Windows.Forms.Padding(0);
            this.BtnCamera.Name = "BtnCamera";
            this.BtnCamera.ShowMore = false;
            this.BtnCamera.Size = new System.Drawing.Size(60, 46);
            this.BtnCamera.TabIndex = 106;
            this.BtnCamera.TextDest = "摄像头";
            this.BtnCamera.Click += new System.EventHandler(this.BtnCamera_Click);
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClose.BackColor = System.Drawing.Color.White;
            this.BtnClose.DrawDot = false;
            this.BtnClose.Image = global::WinFrmTalk.Properties.Resources.ClosePhone;
            this.BtnClose.Location = new System.Drawing.Point(662, 8);
            this.BtnClose.Margin = new System.Windows.Forms.Padding(0);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.ShowMore = false;
            this.BtnClose.Size = new System.Drawing.Size(60, 46);
            this.BtnClose.TabIndex = 105;
            this.BtnClose.TextDest = "结束";
            this.BtnClose.Click += new System.EventHandler(this.BtnCloseMeet_Click);
            // 
            // line_bottom
            // 
            this.line_bottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.line_bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(224)))), ((int)(((byte)(227)))));
            this.line_bottom.Location = new System.Drawing.Point(0, 0);
            this.line_bottom.Name = "line_bottom";
            this.line_bottom.Size = new System.Drawing.Size(738, 1);
            this.line_bottom.TabIndex = 104;
            this.line_bottom.Text = "label1";
            // 
            // btnShare
            // 
            this.btnShare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShare.Image = global::WinFrmTalk.Properties.Resources.ic_meet_share;
            this.btnShare.Location = new System.Drawing.Point(873, 0);
            this.btnShare.Name = "btnShare";
            this.btnShare.Size = new System.Drawing.Size(36, 24);
            this.btnShare.TabIndex = 110;
            this.btnShare.TabStop = false;
            this.btnShare.Click += new System.EventHandler(this.btnShare_Click);
            // 
            // tvTime
            // 
            this.tvTime.AutoSize = true;
            this.tvTime.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(148)))), ((int)(((byte)(158)))));
            this.tvTime.Location = new System.Drawing.Point(445, 7);
            this.tvTime.Name = "tvTime";
            this.tvTime.Size = new System.Drawing.Size(44, 20);
            this.tvTime.TabIndex = 115;
            this.tvTime.Text = "00:00";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // FrmMeetMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1024, 724);
            this.Controls.Add(this.tvTime);
            this.Controls.Add(this.btnShare);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tvMeetTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FrmMeetMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.TitleNeed = false;
            this.SizeChanged += new System.EventHandler(this.FrmMeetMain_SizeChanged);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnShare)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label tvMeetTitle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label line_bottom;

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label line_right;
        private System.Windows.Forms.Label line_top;
        private MeetChatsListLayout ChatsListLayout;
        private MeetMemberListLayout MemberListLayout;
        private MeetTextButton BtnClose;
        private MeetTextButton BtnCamera;
        private MeetTextButton BtnMember;
        private MeetTextButton BtnChat;
        private MeetTextButton BtnAudio;
        private MeetCoreView MeetCoreLayout;
        private System.Windows.Forms.PictureBox btnShare;
        private System.Windows.Forms.Label tvTime;
        private System.Windows.Forms.Timer timer1;
    }
}
