namespace WinFrmTalk.Controls
{
    partial class InvateComfirmPanel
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLine = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblTip = new System.Windows.Forms.Label();
            this.lblInput = new System.Windows.Forms.Label();
            this.picImg = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picImg)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.Color.LightGray;
            this.lblLine.Location = new System.Drawing.Point(0, 74);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(285, 1);
            this.lblLine.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.Location = new System.Drawing.Point(64, 13);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(113, 19);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "邀请你加入群会议";
            this.lblTitle.MouseClick += new System.Windows.Forms.MouseEventHandler(this.InputMeeting_Click);
            // 
            // lblTip
            // 
            this.lblTip.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblTip.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTip.ForeColor = System.Drawing.Color.DarkGray;
            this.lblTip.Location = new System.Drawing.Point(65, 40);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(184, 19);
            this.lblTip.TabIndex = 3;
            this.lblTip.Text = "xxx邀请你进入xxx群的xx会议";
            this.lblTip.MouseClick += new System.Windows.Forms.MouseEventHandler(this.InputMeeting_Click);
            // 
            // lblInput
            // 
            this.lblInput.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblInput.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblInput.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(18)))), ((int)(((byte)(183)))), ((int)(((byte)(245)))));
            this.lblInput.Location = new System.Drawing.Point(189, 82);
            this.lblInput.Name = "lblInput";
            this.lblInput.Size = new System.Drawing.Size(93, 17);
            this.lblInput.TabIndex = 4;
            this.lblInput.Text = "点击加入";
            this.lblInput.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblInput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.InputMeeting_Click);
            // 
            // picImg
            // 
            this.picImg.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picImg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picImg.Location = new System.Drawing.Point(12, 13);
            this.picImg.Name = "picImg";
            this.picImg.Size = new System.Drawing.Size(46, 46);
            this.picImg.TabIndex = 1;
            this.picImg.TabStop = false;
            this.picImg.MouseClick += new System.Windows.Forms.MouseEventHandler(this.InputMeeting_Click);
            // 
            // InvateComfirmPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblInput);
            this.Controls.Add(this.lblTip);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picImg);
            this.Controls.Add(this.lblLine);
            this.Name = "InvateComfirmPanel";
            this.Size = new System.Drawing.Size(285, 105);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ShareMeetingPanel_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.picImg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.Label lblInput;
        public System.Windows.Forms.PictureBox picImg;
    }
}
