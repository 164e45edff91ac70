namespace WinFrmTalk.Controls.CustomControls
{
    partial class MultiListPrompt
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tvTitle = new System.Windows.Forms.Label();
            this.btnCreateRoom = new LabelNextBox();
            this.btnVideoMeet = new LabelNextBox();
            this.btnVoiceMeet = new LabelNextBox();
            this.btnMassSend = new LabelNextBox();
            this.SuspendLayout();
            // 
            // tvTitle
            // 
            this.tvTitle.BackColor = System.Drawing.Color.Transparent;
            this.tvTitle.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tvTitle.Location = new System.Drawing.Point(3, 0);
            this.tvTitle.Name = "tvTitle";
            this.tvTitle.Size = new System.Drawing.Size(229, 60);
            this.tvTitle.TabIndex = 12;
            this.tvTitle.Text = "批量操作";
            this.tvTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tvTitle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblOneRelay_MouseClick);
            // 
            // btnCreateRoom
            // 
            this.btnCreateRoom.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnCreateRoom.BackColor = System.Drawing.Color.White;
            this.btnCreateRoom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCreateRoom.Location = new System.Drawing.Point(2, 66);
            this.btnCreateRoom.Margin = new System.Windows.Forms.Padding(10, 1, 0, 0);
            this.btnCreateRoom.Name = "btnCreateRoom";
            this.btnCreateRoom.Size = new System.Drawing.Size(230, 30);
            this.btnCreateRoom.TabIndex = 112;
            this.btnCreateRoom.TitleText = "创建群组";
            this.btnCreateRoom.TextClick += new System.EventHandler(this.btnCreateRoom_TextClick);
            // 
            // btnVideoMeet
            // 
            this.btnVideoMeet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnVideoMeet.BackColor = System.Drawing.Color.White;
            this.btnVideoMeet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnVideoMeet.Location = new System.Drawing.Point(2, 97);
            this.btnVideoMeet.Margin = new System.Windows.Forms.Padding(10, 1, 0, 0);
            this.btnVideoMeet.Name = "btnVideoMeet";
            this.btnVideoMeet.Size = new System.Drawing.Size(230, 30);
            this.btnVideoMeet.TabIndex = 113;
            this.btnVideoMeet.TitleText = "创建视频会议";
            this.btnVideoMeet.TextClick += new System.EventHandler(this.btnVideoMeet_TextClick);
            // 
            // btnVoiceMeet
            // 
            this.btnVoiceMeet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnVoiceMeet.BackColor = System.Drawing.Color.White;
            this.btnVoiceMeet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnVoiceMeet.Location = new System.Drawing.Point(2, 128);
            this.btnVoiceMeet.Margin = new System.Windows.Forms.Padding(10, 1, 0, 0);
            this.btnVoiceMeet.Name = "btnVoiceMeet";
            this.btnVoiceMeet.Size = new System.Drawing.Size(230, 30);
            this.btnVoiceMeet.TabIndex = 114;
            this.btnVoiceMeet.TitleText = "创建语音会议";
            this.btnVoiceMeet.TextClick += new System.EventHandler(this.btnVoiceMeet_TextClick);
            // 
            // btnMassSend
            // 
            this.btnMassSend.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnMassSend.BackColor = System.Drawing.Color.White;
            this.btnMassSend.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMassSend.Location = new System.Drawing.Point(2, 159);
            this.btnMassSend.Margin = new System.Windows.Forms.Padding(10, 1, 0, 0);
            this.btnMassSend.Name = "btnMassSend";
            this.btnMassSend.Size = new System.Drawing.Size(230, 30);
            this.btnMassSend.TabIndex = 111;
            this.btnMassSend.TitleText = "群发私信";
            this.btnMassSend.TextClick += new System.EventHandler(this.btnMassSend_TextClick);
            // 
            // MultiListPrompt
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.btnCreateRoom);
            this.Controls.Add(this.btnVideoMeet);
            this.Controls.Add(this.btnVoiceMeet);
            this.Controls.Add(this.btnMassSend);
            this.Controls.Add(this.tvTitle);
            this.Name = "MultiListPrompt";
            this.Size = new System.Drawing.Size(235, 195);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label tvTitle;
        private LabelNextBox btnCreateRoom;
        private LabelNextBox btnVideoMeet;
        private LabelNextBox btnVoiceMeet;
        private LabelNextBox btnMassSend;
    }
}
