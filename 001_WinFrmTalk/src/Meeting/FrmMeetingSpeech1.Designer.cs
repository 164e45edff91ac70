namespace WinFrmTalk.Meeting
{
    partial class FrmMeetingSpeech1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMeetingSpeech1));
            this.tvSpeechState = new System.Windows.Forms.Label();
            this.MeetCoreLayout = new MeetCoreView();
            this.roundPanel1 = new WinFrmTalk.Controls.RoundPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.tvTouchText = new System.Windows.Forms.Label();
            this.btnSpeech = new System.Windows.Forms.PictureBox();
            this.roundPanel2 = new WinFrmTalk.Controls.RoundPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.tvClockText = new System.Windows.Forms.Label();
            this.tvMeetId = new System.Windows.Forms.Label();
            this.ivSpeechState = new System.Windows.Forms.PictureBox();
            this.btnShare = new System.Windows.Forms.PictureBox();
            this.roundPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSpeech)).BeginInit();
            this.roundPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivSpeechState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnShare)).BeginInit();
            this.SuspendLayout();
            // 
            // tvSpeechState
            // 
            this.tvSpeechState.BackColor = System.Drawing.Color.Transparent;
            this.tvSpeechState.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvSpeechState.ForeColor = System.Drawing.Color.White;
            this.tvSpeechState.Location = new System.Drawing.Point(102, 160);
            this.tvSpeechState.Name = "tvSpeechState";
            this.tvSpeechState.Size = new System.Drawing.Size(170, 21);
            this.tvSpeechState.TabIndex = 25;
            this.tvSpeechState.Text = "对讲机空闲";
            this.tvSpeechState.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // MeetCoreLayout
            // 
            this.MeetCoreLayout.Location = new System.Drawing.Point(-10, 0);
            this.MeetCoreLayout.Name = "MeetCoreLayout";
            this.MeetCoreLayout.Size = new System.Drawing.Size(10, 10);
            this.MeetCoreLayout.Status = MeetStatus.init;
            this.MeetCoreLayout.TabIndex = 0;
            // 
            // roundPanel1
            // 
            this.roundPanel1.BackColor = System.Drawing.Color.Transparent;
            this.roundPanel1.Controls.Add(this.flowLayoutPanel1);
            this.roundPanel1.Controls.Add(this.label4);
            this.roundPanel1.Controls.Add(this.tvTouchText);
            this.roundPanel1.Controls.Add(this.btnSpeech);
            this.roundPanel1.FillColor = System.Drawing.Color.White;
            this.roundPanel1.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(225)))), ((int)(((byte)(228)))));
            this.roundPanel1.Location = new System.Drawing.Point(0, 250);
            this.roundPanel1.Name = "roundPanel1";
            this.roundPanel1.Raduis = 30;
            this.roundPanel1.Size = new System.Drawing.Size(375, 501);
            this.roundPanel1.TabIndex = 28;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Location = new System.Drawing.Point(29, 39);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(315, 290);
            this.flowLayoutPanel1.TabIndex = 36;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(120, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(134, 21);
            this.label4.TabIndex = 35;
            this.label4.Text = "参与人";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tvTouchText
            // 
            this.tvTouchText.AutoEllipsis = true;
            this.tvTouchText.BackColor = System.Drawing.Color.White;
            this.tvTouchText.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvTouchText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.tvTouchText.Location = new System.Drawing.Point(50, 338);
            this.tvTouchText.Name = "tvTouchText";
            this.tvTouchText.Size = new System.Drawing.Size(275, 21);
            this.tvTouchText.TabIndex = 0;
            this.tvTouchText.Text = "按住说话";
            this.tvTouchText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnSpeech
            // 
            this.btnSpeech.BackColor = System.Drawing.Color.White;
            this.btnSpeech.Image = global::WinFrmTalk.Properties.Resources.ic_meet_touch_btn;
            this.btnSpeech.Location = new System.Drawing.Point(102, 335);
            this.btnSpeech.Name = "btnSpeech";
            this.btnSpeech.Size = new System.Drawing.Size(170, 170);
            this.btnSpeech.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnSpeech.TabIndex = 1;
            this.btnSpeech.TabStop = false;
            this.btnSpeech.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TouchSpeack_MouseDown);
            this.btnSpeech.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TouchSpeack_MouseUp);
            // 
            // roundPanel2
            // 
            this.roundPanel2.BackColor = System.Drawing.Color.Transparent;
            this.roundPanel2.Controls.Add(this.pictureBox2);
            this.roundPanel2.Controls.Add(this.tvClockText);
            this.roundPanel2.FillColor = System.Drawing.Color.White;
            this.roundPanel2.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(225)))), ((int)(((byte)(228)))));
            this.roundPanel2.Location = new System.Drawing.Point(137, 194);
            this.roundPanel2.Name = "roundPanel2";
            this.roundPanel2.Raduis = 42;
            this.roundPanel2.Size = new System.Drawing.Size(100, 42);
            this.roundPanel2.TabIndex = 31;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.White;
            this.pictureBox2.Image = global::WinFrmTalk.Properties.Resources.ic_meet_speech_sound;
            this.pictureBox2.Location = new System.Drawing.Point(14, 13);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.TabIndex = 2;
            this.pictureBox2.TabStop = false;
            // 
            // tvClockText
            // 
            this.tvClockText.AutoSize = true;
            this.tvClockText.BackColor = System.Drawing.Color.Transparent;
            this.tvClockText.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvClockText.ForeColor = System.Drawing.Color.Black;
            this.tvClockText.Location = new System.Drawing.Point(35, 11);
            this.tvClockText.Name = "tvClockText";
            this.tvClockText.Size = new System.Drawing.Size(50, 21);
            this.tvClockText.TabIndex = 32;
            this.tvClockText.Text = "00:00";
            // 
            // tvMeetId
            // 
            this.tvMeetId.BackColor = System.Drawing.Color.Transparent;
            this.tvMeetId.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvMeetId.ForeColor = System.Drawing.Color.White;
            this.tvMeetId.Location = new System.Drawing.Point(102, 28);
            this.tvMeetId.Name = "tvMeetId";
            this.tvMeetId.Size = new System.Drawing.Size(170, 21);
            this.tvMeetId.TabIndex = 35;
            this.tvMeetId.Text = "ID:8888888888";
            this.tvMeetId.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ivSpeechState
            // 
            this.ivSpeechState.BackColor = System.Drawing.Color.Transparent;
            this.ivSpeechState.Image = global::WinFrmTalk.Properties.Resources.ic_meet_speech_state;
            this.ivSpeechState.Location = new System.Drawing.Point(155, 85);
            this.ivSpeechState.Name = "ivSpeechState";
            this.ivSpeechState.Size = new System.Drawing.Size(64, 64);
            this.ivSpeechState.TabIndex = 38;
            this.ivSpeechState.TabStop = false;
            // 
            // btnShare
            // 
            this.btnShare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShare.BackColor = System.Drawing.Color.Transparent;
            this.btnShare.Image = global::WinFrmTalk.Properties.Resources.ic_meet_share;
            this.btnShare.Location = new System.Drawing.Point(270, 0);
            this.btnShare.Name = "btnShare";
            this.btnShare.Size = new System.Drawing.Size(36, 24);
            this.btnShare.TabIndex = 111;
            this.btnShare.TabStop = false;
            this.btnShare.Click += new System.EventHandler(this.btnShare_Click);
            // 
            // FrmMeetingSpeech1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(225)))), ((int)(((byte)(228)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(375, 720);
            this.Controls.Add(this.btnShare);
            this.Controls.Add(this.ivSpeechState);
            this.Controls.Add(this.tvMeetId);
            this.Controls.Add(this.roundPanel2);
            this.Controls.Add(this.roundPanel1);
            this.Controls.Add(this.MeetCoreLayout);
            this.Controls.Add(this.tvSpeechState);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmMeetingSpeech1";
            this.ShadowColor = System.Drawing.Color.Empty;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "对讲机";
            this.TitleNeed = false;
            this.roundPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnSpeech)).EndInit();
            this.roundPanel2.ResumeLayout(false);
            this.roundPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ivSpeechState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnShare)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label tvSpeechState;
        private MeetCoreView MeetCoreLayout;
        private WinFrmTalk.Controls.RoundPanel roundPanel1;
        private System.Windows.Forms.Label tvTouchText;
        private System.Windows.Forms.PictureBox btnSpeech;
        private WinFrmTalk.Controls.RoundPanel roundPanel2;
        private System.Windows.Forms.Label tvClockText;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label tvMeetId;
        private System.Windows.Forms.PictureBox ivSpeechState;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.PictureBox btnShare;
    }
}
