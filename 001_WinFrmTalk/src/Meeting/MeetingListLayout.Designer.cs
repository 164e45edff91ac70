namespace WinFrmTalk.Meeting
{
    partial class MeetingListLayout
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnPlus = new System.Windows.Forms.Button();
            this.meetSearch = new WinFrmTalk.Controls.CustomControls.UserSearch();
            this.btnRecord = new WinFrmTalk.Controls.CustomControls.TabMeetingButton();
            this.btnClassroom = new WinFrmTalk.Controls.CustomControls.TabMeetingButton();
            this.btnScreen = new WinFrmTalk.Controls.CustomControls.TabMeetingButton();
            this.btnVideo = new WinFrmTalk.Controls.CustomControls.TabMeetingButton();
            this.btnVoice = new WinFrmTalk.Controls.CustomControls.TabMeetingButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuJoinMeeting = new System.Windows.Forms.ToolStripMenuItem();
            this.menuReserveMeeting = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPlus
            // 
            this.btnPlus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPlus.BackColor = System.Drawing.Color.Transparent;
            this.btnPlus.BackgroundImage = global::WinFrmTalk.Properties.Resources.ic_friend_add_bg;
            this.btnPlus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPlus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.btnPlus.FlatAppearance.BorderSize = 0;
            this.btnPlus.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.btnPlus.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(231, 231, 231);
            this.btnPlus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlus.Image = global::WinFrmTalk.Properties.Resources.ic_friend_add_normal;
            this.btnPlus.Location = new System.Drawing.Point(228, 28);
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.Size = new System.Drawing.Size(25, 25);
            this.btnPlus.TabIndex = 31;
            this.toolTip1.SetToolTip(this.btnPlus, "更多");
            this.btnPlus.UseVisualStyleBackColor = false;
            this.btnPlus.Click += new System.EventHandler(this.btnPlus_Click);
            // 
            // meetSearch
            // 
            this.meetSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.meetSearch.AutoSearch = true;
            this.meetSearch.BackColor = System.Drawing.Color.FromArgb(219, 217, 216);
            this.meetSearch.Content = "";
            this.meetSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.meetSearch.FillColor = System.Drawing.Color.FromArgb(219, 217, 216);
            this.meetSearch.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.meetSearch.Location = new System.Drawing.Point(13, 28);
            this.meetSearch.LoseFocusResume = false;
            this.meetSearch.Name = "meetSearch";
            this.meetSearch.OnSearchClick = null;
            this.meetSearch.PromptHistroy = true;
            this.meetSearch.SearchPadding = 0;
            this.meetSearch.Size = new System.Drawing.Size(206, 25);
            this.meetSearch.TabIndex = 25;
            // 
            // btnRecord
            // 
            this.btnRecord.BackColor = System.Drawing.Color.FromArgb(230, 229, 229);
            this.btnRecord.FillImage = global::WinFrmTalk.Properties.Resources.ic_meet_type_record;
            this.btnRecord.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.btnRecord.Location = new System.Drawing.Point(0, 73);
            this.btnRecord.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnRecord.Name = "btnRecord";
            this.btnRecord.Size = new System.Drawing.Size(261, 50);
            this.btnRecord.TabIndex = 26;
            this.btnRecord.TextFont = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnRecord.TipText = "会议记录";
            this.btnRecord.Visible = false;
            this.btnRecord.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnRecord_MouseClick);
            // 
            // btnClassroom
            // 
            this.btnClassroom.BackColor = System.Drawing.Color.FromArgb(230, 229, 229);
            this.btnClassroom.FillImage = global::WinFrmTalk.Properties.Resources.ic_meet_type_room;
            this.btnClassroom.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.btnClassroom.Location = new System.Drawing.Point(0, 219);
            this.btnClassroom.Margin = new System.Windows.Forms.Padding(0);
            this.btnClassroom.Name = "btnClassroom";
            this.btnClassroom.Size = new System.Drawing.Size(261, 50);
            this.btnClassroom.TabIndex = 28;
            this.btnClassroom.TextFont = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnClassroom.TipText = "视频课堂";
            this.btnClassroom.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnClassroom_MouseClick);
            // 
            // btnScreen
            // 
            this.btnScreen.BackColor = System.Drawing.Color.FromArgb(230, 229, 229);
            this.btnScreen.FillImage = global::WinFrmTalk.Properties.Resources.ic_meet_type_talk;
            this.btnScreen.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.btnScreen.Location = new System.Drawing.Point(0, 169);
            this.btnScreen.Margin = new System.Windows.Forms.Padding(0);
            this.btnScreen.Name = "btnScreen";
            this.btnScreen.Size = new System.Drawing.Size(261, 50);
            this.btnScreen.TabIndex = 29;
            this.btnScreen.TextFont = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnScreen.TipText = "对讲机";
            this.btnScreen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnScreen_MouseClick);
            // 
            // btnVideo
            // 
            this.btnVideo.BackColor = System.Drawing.Color.FromArgb(230, 229, 229);
            this.btnVideo.FillImage = global::WinFrmTalk.Properties.Resources.ic_meet_type_video;
            this.btnVideo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.btnVideo.Location = new System.Drawing.Point(0, 119);
            this.btnVideo.Margin = new System.Windows.Forms.Padding(0);
            this.btnVideo.Name = "btnVideo";
            this.btnVideo.Size = new System.Drawing.Size(261, 50);
            this.btnVideo.TabIndex = 30;
            this.btnVideo.TextFont = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnVideo.TipText = "视频会议";
            this.btnVideo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnVideo_MouseClick);
            // 
            // btnVoice
            // 
            this.btnVoice.BackColor = System.Drawing.Color.FromArgb(230, 229, 229);
            this.btnVoice.FillImage = global::WinFrmTalk.Properties.Resources.ic_meet_type_audio;
            this.btnVoice.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.btnVoice.Location = new System.Drawing.Point(0, 69);
            this.btnVoice.Margin = new System.Windows.Forms.Padding(0);
            this.btnVoice.Name = "btnVoice";
            this.btnVoice.Size = new System.Drawing.Size(261, 50);
            this.btnVoice.TabIndex = 27;
            this.btnVoice.TextFont = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnVoice.TipText = "语音会议";
            this.btnVoice.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnVoice_MouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuJoinMeeting,
            this.menuReserveMeeting});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 48);
            // 
            // menuJoinMeeting
            // 
            this.menuJoinMeeting.Name = "menuJoinMeeting";
            this.menuJoinMeeting.Size = new System.Drawing.Size(124, 22);
            this.menuJoinMeeting.Text = "加入会议";
            this.menuJoinMeeting.Click += new System.EventHandler(this.menuJoinMeeting_Click);
            // 
            // menuReserveMeeting
            // 
            this.menuReserveMeeting.Name = "menuReserveMeeting";
            this.menuReserveMeeting.Size = new System.Drawing.Size(124, 22);
            this.menuReserveMeeting.Text = "预约会议";
            this.menuReserveMeeting.Click += new System.EventHandler(this.menuReserveMeeting_Click);
            // 
            // MeetingListLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.Controls.Add(this.btnPlus);
            this.Controls.Add(this.btnClassroom);
            this.Controls.Add(this.btnScreen);
            this.Controls.Add(this.btnVideo);
            this.Controls.Add(this.btnVoice);
            this.Controls.Add(this.meetSearch);
            this.Controls.Add(this.btnRecord);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MeetingListLayout";
            this.Size = new System.Drawing.Size(262, 437);
            this.Load += new System.EventHandler(this.MainListLayout_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private WinFrmTalk.Controls.CustomControls.UserSearch meetSearch;
        private System.Windows.Forms.ToolTip toolTip1;
        private WinFrmTalk.Controls.CustomControls.TabMeetingButton btnRecord;
        private WinFrmTalk.Controls.CustomControls.TabMeetingButton btnClassroom;
        private WinFrmTalk.Controls.CustomControls.TabMeetingButton btnScreen;
        private WinFrmTalk.Controls.CustomControls.TabMeetingButton btnVideo;
        private WinFrmTalk.Controls.CustomControls.TabMeetingButton btnVoice;
        private System.Windows.Forms.Button btnPlus;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuJoinMeeting;
        private System.Windows.Forms.ToolStripMenuItem menuReserveMeeting;
    }
}
