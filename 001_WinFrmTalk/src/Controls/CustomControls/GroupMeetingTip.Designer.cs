namespace WinFrmTalk.Controls.CustomControls
{
    partial class GroupMeetingTip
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
            this.lblTip = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTip
            // 
            this.lblTip.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblTip.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTip.Location = new System.Drawing.Point(10, 0);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(581, 33);
            this.lblTip.TabIndex = 0;
            this.lblTip.Text = "正在进行xx会议，点击进入";
            this.lblTip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTip.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LblTip_MouseClick);
            // 
            // GroupMeetingTip
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblTip);
            this.Name = "GroupMeetingTip";
            this.Size = new System.Drawing.Size(611, 33);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lblTip;
    }
}
