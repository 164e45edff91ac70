namespace WinFrmTalk.Controls.CustomControls
{
    partial class ChatxToolsLayout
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
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnEmoji = new System.Windows.Forms.PictureBox();
            this.btnFile = new System.Windows.Forms.PictureBox();
            this.btnScreen = new System.Windows.Forms.PictureBox();
            this.btnRecord = new System.Windows.Forms.PictureBox();
            this.btnLocation = new System.Windows.Forms.PictureBox();
            this.btnVoice = new System.Windows.Forms.PictureBox();
            this.btnCamera = new System.Windows.Forms.PictureBox();
            this.btnVideo = new System.Windows.Forms.PictureBox();
            this.btnEvaluate = new System.Windows.Forms.PictureBox();
            this.btnMeetTalk = new System.Windows.Forms.PictureBox();
            this.btnMeetVideo = new System.Windows.Forms.PictureBox();
            this.btnMeetVoice = new System.Windows.Forms.PictureBox();
            this.btnVote = new System.Windows.Forms.PictureBox();
            this.btnLive = new System.Windows.Forms.PictureBox();
            this.btnSwitch = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.skLine = new System.Windows.Forms.Label();
            this.locateMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSendLocate = new System.Windows.Forms.ToolStripMenuItem();
            this.itemLocateShare = new System.Windows.Forms.ToolStripMenuItem();
            this.sereenMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemHideScreen = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.btnEmoji)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnScreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRecord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnVoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCamera)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnVideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEvaluate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMeetTalk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMeetVideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMeetVoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnVote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSwitch)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.locateMenuStrip.SuspendLayout();
            this.sereenMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnEmoji
            // 
            this.btnEmoji.Image = global::WinFrmTalk.Properties.Resources.emoji;
            this.btnEmoji.Location = new System.Drawing.Point(2, 2);
            this.btnEmoji.Margin = new System.Windows.Forms.Padding(2);
            this.btnEmoji.Name = "btnEmoji";
            this.btnEmoji.Padding = new System.Windows.Forms.Padding(5);
            this.btnEmoji.Size = new System.Drawing.Size(30, 30);
            this.btnEmoji.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnEmoji.TabIndex = 0;
            this.btnEmoji.TabStop = false;
            this.toolTip.SetToolTip(this.btnEmoji, "表情");
            this.btnEmoji.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnEmoji_MouseClick);
            this.btnEmoji.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnEmoji.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnFile
            // 
            this.btnFile.Image = global::WinFrmTalk.Properties.Resources.send_file;
            this.btnFile.Location = new System.Drawing.Point(36, 2);
            this.btnFile.Margin = new System.Windows.Forms.Padding(2);
            this.btnFile.Name = "btnFile";
            this.btnFile.Padding = new System.Windows.Forms.Padding(5);
            this.btnFile.Size = new System.Drawing.Size(30, 30);
            this.btnFile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnFile.TabIndex = 1;
            this.btnFile.TabStop = false;
            this.toolTip.SetToolTip(this.btnFile, "文件");
            this.btnFile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnFile_MouseClick);
            this.btnFile.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnFile.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnScreen
            // 
            this.btnScreen.Image = global::WinFrmTalk.Properties.Resources.screen;
            this.btnScreen.Location = new System.Drawing.Point(70, 2);
            this.btnScreen.Margin = new System.Windows.Forms.Padding(2);
            this.btnScreen.Name = "btnScreen";
            this.btnScreen.Padding = new System.Windows.Forms.Padding(5);
            this.btnScreen.Size = new System.Drawing.Size(30, 30);
            this.btnScreen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnScreen.TabIndex = 2;
            this.btnScreen.TabStop = false;
            this.toolTip.SetToolTip(this.btnScreen, "截图(Alt+Z)");
            this.btnScreen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnScreen_MouseClick);
            this.btnScreen.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnScreen.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnRecord
            // 
            this.btnRecord.Image = global::WinFrmTalk.Properties.Resources.history;
            this.btnRecord.Location = new System.Drawing.Point(104, 2);
            this.btnRecord.Margin = new System.Windows.Forms.Padding(2);
            this.btnRecord.Name = "btnRecord";
            this.btnRecord.Padding = new System.Windows.Forms.Padding(5);
            this.btnRecord.Size = new System.Drawing.Size(30, 30);
            this.btnRecord.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnRecord.TabIndex = 3;
            this.btnRecord.TabStop = false;
            this.toolTip.SetToolTip(this.btnRecord, "聊天记录");
            this.btnRecord.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnRecord_MouseClick);
            this.btnRecord.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnRecord.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnLocation
            // 
            this.btnLocation.Image = global::WinFrmTalk.Properties.Resources.location;
            this.btnLocation.Location = new System.Drawing.Point(138, 2);
            this.btnLocation.Margin = new System.Windows.Forms.Padding(2);
            this.btnLocation.Name = "btnLocation";
            this.btnLocation.Padding = new System.Windows.Forms.Padding(5);
            this.btnLocation.Size = new System.Drawing.Size(30, 30);
            this.btnLocation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnLocation.TabIndex = 4;
            this.btnLocation.TabStop = false;
            this.toolTip.SetToolTip(this.btnLocation, "位置");
            this.btnLocation.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnLocation_MouseClick);
            this.btnLocation.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnLocation.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnVoice
            // 
            this.btnVoice.Image = global::WinFrmTalk.Properties.Resources.sound_record;
            this.btnVoice.Location = new System.Drawing.Point(172, 2);
            this.btnVoice.Margin = new System.Windows.Forms.Padding(2);
            this.btnVoice.Name = "btnVoice";
            this.btnVoice.Padding = new System.Windows.Forms.Padding(5);
            this.btnVoice.Size = new System.Drawing.Size(30, 30);
            this.btnVoice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnVoice.TabIndex = 5;
            this.btnVoice.TabStop = false;
            this.toolTip.SetToolTip(this.btnVoice, "录音");
            this.btnVoice.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnVoice_MouseClick);
            this.btnVoice.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnVoice.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnCamera
            // 
            this.btnCamera.Image = global::WinFrmTalk.Properties.Resources.camera;
            this.btnCamera.Location = new System.Drawing.Point(206, 2);
            this.btnCamera.Margin = new System.Windows.Forms.Padding(2);
            this.btnCamera.Name = "btnCamera";
            this.btnCamera.Padding = new System.Windows.Forms.Padding(5);
            this.btnCamera.Size = new System.Drawing.Size(30, 30);
            this.btnCamera.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnCamera.TabIndex = 6;
            this.btnCamera.TabStop = false;
            this.toolTip.SetToolTip(this.btnCamera, "拍照");
            this.btnCamera.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnCamera_MouseClick);
            this.btnCamera.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnCamera.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnVideo
            // 
            this.btnVideo.Image = global::WinFrmTalk.Properties.Resources.photography;
            this.btnVideo.Location = new System.Drawing.Point(240, 2);
            this.btnVideo.Margin = new System.Windows.Forms.Padding(2);
            this.btnVideo.Name = "btnVideo";
            this.btnVideo.Padding = new System.Windows.Forms.Padding(5);
            this.btnVideo.Size = new System.Drawing.Size(30, 30);
            this.btnVideo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnVideo.TabIndex = 7;
            this.btnVideo.TabStop = false;
            this.toolTip.SetToolTip(this.btnVideo, "录像");
            this.btnVideo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnVideo_MouseClick);
            this.btnVideo.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnVideo.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnEvaluate
            // 
            this.btnEvaluate.Image = global::WinFrmTalk.Properties.Resources.evaluate;
            this.btnEvaluate.Location = new System.Drawing.Point(342, 2);
            this.btnEvaluate.Margin = new System.Windows.Forms.Padding(2);
            this.btnEvaluate.Name = "btnEvaluate";
            this.btnEvaluate.Padding = new System.Windows.Forms.Padding(5);
            this.btnEvaluate.Size = new System.Drawing.Size(30, 30);
            this.btnEvaluate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnEvaluate.TabIndex = 10;
            this.btnEvaluate.TabStop = false;
            this.toolTip.SetToolTip(this.btnEvaluate, "客服评价");
            this.btnEvaluate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnEvaluate_MouseClick);
            this.btnEvaluate.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnEvaluate.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnMeetTalk
            // 
            this.btnMeetTalk.Image = global::WinFrmTalk.Properties.Resources.talk;
            this.btnMeetTalk.Location = new System.Drawing.Point(79, 2);
            this.btnMeetTalk.Margin = new System.Windows.Forms.Padding(2);
            this.btnMeetTalk.Name = "btnMeetTalk";
            this.btnMeetTalk.Padding = new System.Windows.Forms.Padding(5);
            this.btnMeetTalk.Size = new System.Drawing.Size(30, 30);
            this.btnMeetTalk.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnMeetTalk.TabIndex = 2;
            this.btnMeetTalk.TabStop = false;
            this.toolTip.SetToolTip(this.btnMeetTalk, "对讲机");
            this.btnMeetTalk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnMeetTalk_MouseClick);
            this.btnMeetTalk.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnMeetTalk.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnMeetVideo
            // 
            this.btnMeetVideo.Image = global::WinFrmTalk.Properties.Resources.meet_video;
            this.btnMeetVideo.Location = new System.Drawing.Point(45, 2);
            this.btnMeetVideo.Margin = new System.Windows.Forms.Padding(2);
            this.btnMeetVideo.Name = "btnMeetVideo";
            this.btnMeetVideo.Padding = new System.Windows.Forms.Padding(5);
            this.btnMeetVideo.Size = new System.Drawing.Size(30, 30);
            this.btnMeetVideo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnMeetVideo.TabIndex = 3;
            this.btnMeetVideo.TabStop = false;
            this.toolTip.SetToolTip(this.btnMeetVideo, "视频聊天");
            this.btnMeetVideo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnMeetVideo_MouseClick);
            this.btnMeetVideo.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnMeetVideo.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnMeetVoice
            // 
            this.btnMeetVoice.Image = global::WinFrmTalk.Properties.Resources.audio;
            this.btnMeetVoice.Location = new System.Drawing.Point(11, 2);
            this.btnMeetVoice.Margin = new System.Windows.Forms.Padding(2);
            this.btnMeetVoice.Name = "btnMeetVoice";
            this.btnMeetVoice.Padding = new System.Windows.Forms.Padding(5);
            this.btnMeetVoice.Size = new System.Drawing.Size(30, 30);
            this.btnMeetVoice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnMeetVoice.TabIndex = 4;
            this.btnMeetVoice.TabStop = false;
            this.toolTip.SetToolTip(this.btnMeetVoice, "语音聊天");
            this.btnMeetVoice.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnMeetVoice_MouseClick);
            this.btnMeetVoice.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnMeetVoice.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnVote
            // 
            this.btnVote.Image = global::WinFrmTalk.Properties.Resources.vote;
            this.btnVote.Location = new System.Drawing.Point(274, 2);
            this.btnVote.Margin = new System.Windows.Forms.Padding(2);
            this.btnVote.Name = "btnVote";
            this.btnVote.Padding = new System.Windows.Forms.Padding(5);
            this.btnVote.Size = new System.Drawing.Size(30, 30);
            this.btnVote.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnVote.TabIndex = 8;
            this.btnVote.TabStop = false;
            this.toolTip.SetToolTip(this.btnVote, "投票");
            this.btnVote.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnVote_MouseClick);
            this.btnVote.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnVote.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnLive
            // 
            this.btnLive.Image = global::WinFrmTalk.Properties.Resources.room_live;
            this.btnLive.Location = new System.Drawing.Point(308, 2);
            this.btnLive.Margin = new System.Windows.Forms.Padding(2);
            this.btnLive.Name = "btnLive";
            this.btnLive.Padding = new System.Windows.Forms.Padding(5);
            this.btnLive.Size = new System.Drawing.Size(30, 30);
            this.btnLive.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnLive.TabIndex = 9;
            this.btnLive.TabStop = false;
            this.toolTip.SetToolTip(this.btnLive, "直播");
            this.btnLive.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnLive_MouseClick);
            this.btnLive.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnLive.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // btnSwitch
            // 
            this.btnSwitch.Image = global::WinFrmTalk.Properties.Resources.smenu;
            this.btnSwitch.Location = new System.Drawing.Point(113, 2);
            this.btnSwitch.Margin = new System.Windows.Forms.Padding(2);
            this.btnSwitch.Name = "btnSwitch";
            this.btnSwitch.Padding = new System.Windows.Forms.Padding(5);
            this.btnSwitch.Size = new System.Drawing.Size(30, 30);
            this.btnSwitch.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnSwitch.TabIndex = 1;
            this.btnSwitch.TabStop = false;
            this.btnSwitch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnSwitch_MouseClick);
            this.btnSwitch.MouseEnter += new System.EventHandler(this.BtnEmoji_MouseEnter);
            this.btnSwitch.MouseLeave += new System.EventHandler(this.BtnEmoji_MouseLeave);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flowLayoutPanel1.Controls.Add(this.btnEmoji);
            this.flowLayoutPanel1.Controls.Add(this.btnFile);
            this.flowLayoutPanel1.Controls.Add(this.btnScreen);
            this.flowLayoutPanel1.Controls.Add(this.btnRecord);
            this.flowLayoutPanel1.Controls.Add(this.btnLocation);
            this.flowLayoutPanel1.Controls.Add(this.btnVoice);
            this.flowLayoutPanel1.Controls.Add(this.btnCamera);
            this.flowLayoutPanel1.Controls.Add(this.btnVideo);
            this.flowLayoutPanel1.Controls.Add(this.btnVote);
            this.flowLayoutPanel1.Controls.Add(this.btnLive);
            this.flowLayoutPanel1.Controls.Add(this.btnEvaluate);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(10, 1);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(430, 35);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel2.Controls.Add(this.btnSwitch);
            this.flowLayoutPanel2.Controls.Add(this.btnMeetTalk);
            this.flowLayoutPanel2.Controls.Add(this.btnMeetVideo);
            this.flowLayoutPanel2.Controls.Add(this.btnMeetVoice);
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(475, 1);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(145, 35);
            this.flowLayoutPanel2.TabIndex = 1;
            // 
            // skLine
            // 
            this.skLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skLine.BackColor = System.Drawing.Color.Gainsboro;
            this.skLine.Location = new System.Drawing.Point(0, 0);
            this.skLine.Name = "skLine";
            this.skLine.Size = new System.Drawing.Size(620, 1);
            this.skLine.TabIndex = 2;
            this.skLine.Text = "label1";
            // 
            // locateMenuStrip
            // 
            this.locateMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemSendLocate,
            this.itemLocateShare});
            this.locateMenuStrip.Name = "locateMenuStrip";
            this.locateMenuStrip.Size = new System.Drawing.Size(125, 48);
            // 
            // itemSendLocate
            // 
            this.itemSendLocate.Name = "itemSendLocate";
            this.itemSendLocate.Size = new System.Drawing.Size(124, 22);
            this.itemSendLocate.Text = "发送位置";
            this.itemSendLocate.Click += new System.EventHandler(this.btnSendLocate_MouseClick);
            // 
            // itemLocateShare
            // 
            this.itemLocateShare.Name = "itemLocateShare";
            this.itemLocateShare.Size = new System.Drawing.Size(124, 22);
            this.itemLocateShare.Text = "位置共享";
            this.itemLocateShare.Click += new System.EventHandler(this.btnLocateShare_MouseClick);
            // 
            // sereenMenuStrip
            // 
            this.sereenMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemHideScreen});
            this.sereenMenuStrip.Name = "locateMenuStrip";
            this.sereenMenuStrip.Size = new System.Drawing.Size(181, 48);
            // 
            // itemHideScreen
            // 
            this.itemHideScreen.Name = "itemHideScreen";
            this.itemHideScreen.Size = new System.Drawing.Size(180, 22);
            this.itemHideScreen.Text = "隐藏当前窗口截图";
            this.itemHideScreen.Click += new System.EventHandler(this.MenuItem_HideScreen);
            // 
            // ChatxToolsLayout
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.skLine);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "ChatxToolsLayout";
            this.Size = new System.Drawing.Size(620, 35);
            ((System.ComponentModel.ISupportInitialize)(this.btnEmoji)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnScreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRecord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnVoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCamera)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnVideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEvaluate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMeetTalk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMeetVideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMeetVoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnVote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSwitch)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.locateMenuStrip.ResumeLayout(false);
            this.sereenMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.PictureBox btnEmoji;
        private System.Windows.Forms.PictureBox btnFile;
        private System.Windows.Forms.PictureBox btnScreen;
        private System.Windows.Forms.PictureBox btnRecord;
        private System.Windows.Forms.PictureBox btnLocation;
        private System.Windows.Forms.PictureBox btnVoice;
        private System.Windows.Forms.PictureBox btnCamera;
        private System.Windows.Forms.PictureBox btnVideo;
        private System.Windows.Forms.PictureBox btnVote;
        private System.Windows.Forms.PictureBox btnLive;
        private System.Windows.Forms.PictureBox btnEvaluate;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.PictureBox btnSwitch;
        private System.Windows.Forms.PictureBox btnMeetTalk;
        private System.Windows.Forms.PictureBox btnMeetVideo;
        private System.Windows.Forms.Label skLine;
        private System.Windows.Forms.PictureBox btnMeetVoice;
        private System.Windows.Forms.ContextMenuStrip locateMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem itemSendLocate;
        private System.Windows.Forms.ToolStripMenuItem itemLocateShare;
        private System.Windows.Forms.ContextMenuStrip sereenMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem itemHideScreen;
    }
}
