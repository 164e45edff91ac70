namespace WinFrmTalk.View
{
    partial class FrmSetChatBg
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSetChatBg));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnRestore = new BaseControls.ButtonEx();
            this.btnChoose = new BaseControls.ButtonEx();
            this.lblTip = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.panel1.Controls.Add(this.btnRestore);
            this.panel1.Controls.Add(this.btnChoose);
            this.panel1.Controls.Add(this.lblTip);
            this.panel1.Location = new System.Drawing.Point(0, 44);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(348, 140);
            this.panel1.TabIndex = 16;
            // 
            // btnRestore
            // 
            this.btnRestore.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRestore.EnterColor = System.Drawing.Color.Empty;
            this.btnRestore.FillColor = System.Drawing.Color.White;
            this.btnRestore.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnRestore.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.btnRestore.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.btnRestore.Location = new System.Drawing.Point(135, 62);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Raduis = 3;
            this.btnRestore.Size = new System.Drawing.Size(88, 20);
            this.btnRestore.TabIndex = 18;
            this.btnRestore.Text = "恢复默认背景";
            this.btnRestore.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnRestore_MouseClick);
            // 
            // btnChoose
            // 
            this.btnChoose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnChoose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnChoose.EnterColor = System.Drawing.Color.Empty;
            this.btnChoose.FillColor = System.Drawing.Color.White;
            this.btnChoose.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnChoose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.btnChoose.FrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
            this.btnChoose.Location = new System.Drawing.Point(135, 20);
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.Raduis = 3;
            this.btnChoose.Size = new System.Drawing.Size(88, 20);
            this.btnChoose.TabIndex = 17;
            this.btnChoose.Text = "从图片中选择";
            this.btnChoose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnChoose_MouseClick);
            // 
            // lblTip
            // 
            this.lblTip.AutoSize = true;
            this.lblTip.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(51)))));
            this.lblTip.Location = new System.Drawing.Point(44, 22);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(68, 17);
            this.lblTip.TabIndex = 16;
            this.lblTip.Text = "聊天背景：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(86)))), ((int)(((byte)(88)))));
            this.label1.Location = new System.Drawing.Point(138, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 17);
            this.label1.TabIndex = 17;
            this.label1.Text = "设置聊天背景";
            // 
            // picClose
            // 
            this.picClose.BackColor = System.Drawing.Color.Transparent;
            this.picClose.BackgroundImage = global::WinFrmTalk.Properties.Resources.notic_close;
            this.picClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picClose.Location = new System.Drawing.Point(319, 17);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(12, 12);
            this.picClose.TabIndex = 21;
            this.picClose.TabStop = false;
            this.picClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picClose_MouseClick);
            // 
            // FrmSetChatBg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(348, 184);
            this.Controls.Add(this.picClose);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(348, 184);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(348, 184);
            this.Name = "FrmSetChatBg";
            this.ShowDrawIcon = false;
            this.Text = "设置聊天背景";
            this.TitleNeed = false;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private BaseControls.ButtonEx btnRestore;
        private BaseControls.ButtonEx btnChoose;
        private System.Windows.Forms.Label lblTip;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox picClose;
    }
}
